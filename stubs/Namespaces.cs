// Stand-ins of namespaces that src/ imports and never uses (an ad plug-in, a native-utils plug-in,
// a JSON library): C# needs a type in a namespace for `using` to compile.
namespace AppAdvisory.Advertisements
{
	internal static class Placeholder { }
}

namespace GalteNix_NativeUtils
{
	internal static class Placeholder { }
}

namespace SimpleJSON
{
	internal static class Placeholder { }
}
