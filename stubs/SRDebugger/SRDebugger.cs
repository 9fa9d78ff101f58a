// Stands in for SRDebugger and SRF: the options-changed delegate that SROptions raises, and the
// namespaces SROptions.cs imports (a namespace needs a type to be visible to other assemblies).
// SROptions itself is the project's (src/SROptions.cs).
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRF
{
	public static class NamespaceMarker { }
}

namespace SRF.Service
{
	public static class NamespaceMarker { }
}

namespace SRDebugger
{
	public static class NamespaceMarker { }
}

namespace SRDebugger.Services
{
	public static class NamespaceMarker { }
}
