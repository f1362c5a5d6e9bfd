using Xunit;

// The context store keeps its entries in a static dictionary and the token serializer reads the
// ambient service locator: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
