// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: the int is kept XOR-ed with a random key;
// it converts to and from int, so arithmetic and comparisons go through int. No cheat detection.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int key;
		int hidden;

		ObscuredInt(int value)
		{
			key = System.Random.Shared.Next();
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hidden ^ value.key; }
		public static ObscuredInt operator ++(ObscuredInt value) { return (int)value + 1; }
		public static ObscuredInt operator --(ObscuredInt value) { return (int)value - 1; }
		public override string ToString() { return ((int)this).ToString(); }
	}
}
