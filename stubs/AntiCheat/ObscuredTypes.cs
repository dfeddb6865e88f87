// Stand-in for Anti-Cheat Toolkit's obscured types (keeps plain values: nothing is obscured or cheat-detected).
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// The plain int is kept as is; the real ObscuredInt keeps its value encrypted with a key
        /// and can report cheating through its detector.
        /// </summary>
        [SerializeField] private int hiddenValue;

        ObscuredInt(int value) { hiddenValue = value; }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.hiddenValue;
        public static ObscuredInt operator ++(ObscuredInt v) => new ObscuredInt(v.hiddenValue + 1);
        public static ObscuredInt operator --(ObscuredInt v) => new ObscuredInt(v.hiddenValue - 1);

        public bool Equals(ObscuredInt other) => hiddenValue == other.hiddenValue;
        public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
        public override int GetHashCode() => hiddenValue.GetHashCode();
        public override string ToString() => hiddenValue.ToString();
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        [SerializeField] private float hiddenValue;

        ObscuredFloat(float value) { hiddenValue = value; }

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.hiddenValue;

        public bool Equals(ObscuredFloat other) => hiddenValue.Equals(other.hiddenValue);
        public override bool Equals(object obj) => obj is ObscuredFloat o && Equals(o);
        public override int GetHashCode() => hiddenValue.GetHashCode();
        public override string ToString() => hiddenValue.ToString();
        public string ToString(string format) => hiddenValue.ToString(format);
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// These read and write plain PlayerPrefs; the real ObscuredPrefs stores its values
        /// encrypted.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    }
}
