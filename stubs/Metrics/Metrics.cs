// Stand-in for the maker's Metrics library: nothing of it is called; an empty namespace is not compiled into the assembly, so one internal class keeps `using Metrics;` valid.
namespace Metrics { class Placeholder { } }
