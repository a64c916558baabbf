// Stand-in for the Boo runtime that UnityScript-converted code references: the ICallable interface
// (a callable object) and the Boo.Lang.Runtime namespace, which the scripts import but do not use.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	internal static class Namespace { }
}
