/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// One magic weapon of the player: its identity, its attributes and their experience, and its
	/// enhance level.
	/// </summary>
	[TypeIndex(tyindex=23)]
	[ProtoContract]
	public class OneMagicWeapon{
		[ProtoMember(1, IsRequired = false, Name = "guid", DataFormat = DataFormat.TwosComplement)] 
		public int guid;

		/// <summary>
		/// The weapon's row in CSVMagicWeapon.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "csvID", DataFormat = DataFormat.TwosComplement)] 
		public int csvID;

		[ProtoMember(3, IsRequired = false, Name = "formulaID", DataFormat = DataFormat.TwosComplement)] 
		public int formulaID;

		[ProtoMember(4, IsRequired = false, Name = "locked", DataFormat = DataFormat.Default)] 
		public bool locked;

		[ProtoMember(5, IsRequired = false, Name = "baseAttrs", DataFormat = DataFormat.TwosComplement)] 
		public List<int> baseAttrs = new List<int>();

		[ProtoMember(6, IsRequired = false, Name = "ultraAttrs", DataFormat = DataFormat.TwosComplement)] 
		public List<int> ultraAttrs = new List<int>();

		[ProtoMember(7, IsRequired = false, Name = "ultraExps", DataFormat = DataFormat.TwosComplement)] 
		public List<int> ultraExps = new List<int>();

		[ProtoMember(8, IsRequired = false, Name = "enhanceLev", DataFormat = DataFormat.TwosComplement)] 
		public int enhanceLev;
	}


	// FILE: MagicWeapon.cs   CMD: 756 757 758 759 (weapons added, all weapons, all materials, materials added)
	/// <summary>
	/// Magic weapons and the material counts (by material index).
	/// </summary>
	[TypeIndex(tyindex=24)]
	[ProtoContract]
	public class SCDataMagicWeapons{
		[ProtoMember(1, IsRequired = false, Name = "weapons", DataFormat = DataFormat.Default)] 
		public List<OneMagicWeapon> weapons = new List<OneMagicWeapon>();

		[ProtoMember(2, IsRequired = false, Name = "materials", DataFormat = DataFormat.TwosComplement)] 
		public List<int> materials = new List<int>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
