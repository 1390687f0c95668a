// A plain stand-in for UnityScript's runtime helpers, which the scripts call and no registry serves.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The whole-number part of the value.</summary>
        public static int parseInt(float value) => (int)value;
    }
}
