using System;

namespace sanguoprotocol {
	/// <summary>
	/// Marks a protocol class with its index in the precompiled serializer's type table; each
	/// class of the namespace carries its own number.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
	public class TypeIndexAttribute : Attribute {
		public int tyindex;
	}
}
