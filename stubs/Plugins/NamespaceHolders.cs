// Stands in for the Destructive and UnityZMT.Common plug-in namespaces. A stand-in written for this
// project: LabScreen only has `using` lines for them, and a namespace reaches another assembly
// only through a type in it, so each holds one empty internal type.
namespace Destructive
{
	internal static class NamespaceHolder
	{
	}
}

namespace UnityZMT.Common
{
	internal static class NamespaceHolder
	{
	}
}
