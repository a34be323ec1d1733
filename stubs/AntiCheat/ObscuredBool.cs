// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredBool: a bool kept as a key-XOR-ed int with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // if (x), !x, x && y, x == true resolve through the implicit conversion to bool.
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private int cryptoKey;
        private int hiddenValue;

        private ObscuredBool(bool value)
        {
            cryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenValue = (value ? 1 : 0) ^ cryptoKey;
        }

        private bool Value => (hiddenValue ^ cryptoKey) != 0;

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => value.Value;

        public override string ToString() => Value.ToString();

        public bool Equals(ObscuredBool other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredBool other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
    }
}
