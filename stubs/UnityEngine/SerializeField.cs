// Stand-in for Unity's SerializeField attribute; here it only marks the scripts.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
