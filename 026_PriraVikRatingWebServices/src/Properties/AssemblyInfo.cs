// The tests (tests/Engines) build requests and parse replies through the internal conversions.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriraVik.Tests")]
