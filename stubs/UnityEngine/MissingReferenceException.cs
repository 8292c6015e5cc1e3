// Stand-in for Unity's MissingReferenceException: a destroyed object was used.
using System;

namespace UnityEngine
{
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
