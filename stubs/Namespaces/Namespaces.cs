// Stands in for namespaces that src/ imports but uses nothing from: CodeStage Anti-Cheat's
// storage, Easy Save 2's demo scripts and its type list. A namespace needs a type to be visible
// to other assemblies.
namespace CodeStage.AntiCheat.Storage
{
	public static class NamespaceMarker { }
}

namespace ES2Save.Demo
{
	public static class NamespaceMarker { }
}

namespace ES2Types
{
	public static class NamespaceMarker { }
}
