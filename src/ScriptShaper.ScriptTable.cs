internal sealed partial class ScriptShaper
{
    /// <summary>
    /// Reads the per-code-point property words of one script. The low 16 bits are the character
    /// class (the column of the cluster state machine), bits 16 to 19 the 1-based index of a split
    /// mark's parts in Extras, bits 20 and 21 the position, and the top bits the consonant flags.
    /// </summary>
    private sealed partial class ScriptTable
    {
        private const uint ClassMask = 65535u;

        private const uint SplitIndexMask = 983040u;

        private const int SplitIndexShift = 16;

        private const uint ConsonantFlag = 2147483648u;

        private const uint RaFlag = 1073741824u;

        private const uint BelowFormFlag = 536870912u;

        private const uint BelowBaseFlag = 268435456u;

        private const uint PostBaseFlag = 134217728u;

        private const uint InitialMarkFlag = 67108864u;

        private const uint VowelModifierClass = 1u;

        private const uint StressMarkClass = 2u;

        private const uint NuktaClass = 7u;

        private const uint FirstMarkClass = 8u;

        private const uint LastMarkClass = 11u;

        private const uint HalantClass = 12u;

        private const uint JoinerClass = 13u;

        /// <summary>
        /// U+200D is a joiner that also counts as a consonant, so a Halant before it keeps its half
        /// form; U+200C is a plain joiner. Any other code point outside the table has class 0.
        /// </summary>
        public uint GetProperties(char a)
        {
            if (a == '\u200d')
            {
                return ConsonantFlag | JoinerClass;
            }

            if (a == '\u200c')
            {
                return JoinerClass;
            }

            if (a < this.FirstCode || a > this.LastCode)
            {
                return 0u;
            }

            return (uint)this.StateValues[a - this.FirstCode];
        }

        public int GetClassCount()
        {
            return this.ClassCount;
        }

        /// <summary>
        /// The parts of a split mark, ending at the first zero entry.
        /// </summary>
        public uint[] GetDecomposition(uint a)
        {
            int index = (int)((a & SplitIndexMask) >> SplitIndexShift);
            return this.Extras[index - 1];
        }

        public bool IsVowelSign(char a)
        {
            return ScriptShaper.ScriptTable.IsVowelSign(this.GetProperties(a));
        }

        public bool IsSplitVowel(char a)
        {
            return ScriptShaper.ScriptTable.IsSplitVowelClass(this.GetProperties(a));
        }

        public bool IsRa(char a)
        {
            return (this.GetProperties(a) & RaFlag) != 0u;
        }

        public bool IsHalant(char a)
        {
            return (this.GetProperties(a) & ClassMask) == HalantClass;
        }

        public bool IsConsonant(char a)
        {
            return ScriptShaper.ScriptTable.IsConsonant(this.GetProperties(a));
        }

        public bool IsNukta(char a)
        {
            return ScriptShaper.ScriptTable.IsNukta(this.GetProperties(a));
        }

        public static bool IsVowelSign(uint a)
        {
            return (a & ClassMask) == StressMarkClass;
        }

        public static bool IsSplitVowelClass(uint a)
        {
            return (a & ClassMask) == VowelModifierClass;
        }

        public static bool IsConsonant(uint a)
        {
            return (a & ConsonantFlag) != 0u;
        }

        public static bool IsNukta(uint a)
        {
            return (a & ClassMask) == NuktaClass;
        }

        /// <summary>
        /// True for a consonant that has a post-base or a below-base form.
        /// </summary>
        public static bool CanFormPost(uint a)
        {
            return (a & (PostBaseFlag | BelowBaseFlag)) != 0u;
        }

        public static bool HasBelowForm(uint a)
        {
            return (a & BelowFormFlag) != 0u;
        }

        public static bool IsPostBaseConsonant(uint a)
        {
            return (a & PostBaseFlag) != 0u;
        }

        public static bool IsBelowBaseConsonant(uint a)
        {
            return (a & BelowBaseFlag) != 0u;
        }

        public static bool IsInitialMark(uint a)
        {
            return (a & InitialMarkFlag) != 0u;
        }

        /// <summary>
        /// Dependent vowel signs and the pieces of split vowels.
        /// </summary>
        public static bool IsMark(uint a)
        {
            uint charClass = a & ClassMask;
            return charClass >= FirstMarkClass && charClass <= LastMarkClass;
        }

        public static bool IsSplitMark(uint a)
        {
            return (a & SplitIndexMask) != 0u;
        }
    }
}
