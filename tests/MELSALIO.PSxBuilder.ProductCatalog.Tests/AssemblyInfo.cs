using Xunit;

// The catalog manager loads a catalog under its own lock and the rule engine runs rules under another; a first load
// from one test while another runs a rule takes them in opposite orders. The tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
