// Stand-in for the maker's ElsaRex.Utilities library: nothing of it is called; an empty namespace is not compiled into the assembly, so one internal class keeps `using ElsaRex.Utilities;` valid.
namespace ElsaRex.Utilities { class Placeholder { } }
