// Stand-in for the engine's script exceptions (UnityEngine.MissingReferenceException).
using System;

namespace UnityEngine
{
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
