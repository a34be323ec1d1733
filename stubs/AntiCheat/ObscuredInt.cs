// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: an int kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Arithmetic and comparisons go through the implicit conversion to int, so C# resolves them
    // exactly as for a plain int (x + 1, x > y, x == 5, x + 0.5f, "a" + x, x += n, ...).
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        private int cryptoKey;
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            cryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenValue = value ^ cryptoKey;
        }

        private int Value => hiddenValue ^ cryptoKey;

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.Value;

        public static ObscuredInt operator ++(ObscuredInt value) => new ObscuredInt(value.Value + 1);
        public static ObscuredInt operator --(ObscuredInt value) => new ObscuredInt(value.Value - 1);

        public override string ToString() => Value.ToString();
        public string ToString(string format) => Value.ToString(format);
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);

        public bool Equals(ObscuredInt other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredInt other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
    }
}
