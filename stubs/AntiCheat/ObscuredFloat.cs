// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a float whose bits are kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Arithmetic and comparisons go through the implicit conversion to float, so C# resolves them
    // exactly as for a plain float (x - t, x >= 0, x == 0, x * n, ...); ints convert in implicitly.
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        private int cryptoKey;
        private int hiddenBits;

        private ObscuredFloat(float value)
        {
            cryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenBits = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
        }

        private float Value => BitConverter.Int32BitsToSingle(hiddenBits ^ cryptoKey);

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.Value;

        public static ObscuredFloat operator ++(ObscuredFloat value) => new ObscuredFloat(value.Value + 1f);
        public static ObscuredFloat operator --(ObscuredFloat value) => new ObscuredFloat(value.Value - 1f);

        public override string ToString() => Value.ToString();
        public string ToString(string format) => Value.ToString(format);
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);

        public bool Equals(ObscuredFloat other) => Value.Equals(other.Value);
        public override bool Equals(object obj) => obj is ObscuredFloat other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
    }
}
