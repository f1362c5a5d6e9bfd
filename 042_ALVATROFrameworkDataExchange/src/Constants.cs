/*
 * Holds the topic identifiers that the data container's Registered and Requested events are
 * published under.
 */
namespace ALVATRO.Framework.DataExchange {
    internal static class Constants {

        internal static class DataExchange {

            internal static class Events {

                internal const string Registered = "http://vendor.example/workbench/data/registered";

                internal const string Requested = "http://vendor.example/workbench/data/requested";

            }

        }

    }
}
