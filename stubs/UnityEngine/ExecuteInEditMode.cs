// Stand-in for Unity's ExecuteInEditMode attribute; here it only marks the scripts.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
