/*
 * Gathers the string IDs that name store items: a build ID, the remove-ad item, a virtual currency
 * and twenty-one character items.
 */
using UnityEngine;

public class IStoreIDS {
    // IDs for Purchasable items
    public const string BUILD_ID = "com.ralvetro.vanish";

    /// <summary>
    /// IStoreEvents compares a purchased item's ID to this exact value to tell whether ads were
    /// bought off.
    /// </summary>
    public const string REMOVE_AD = ".removead";

    public const string VIRTUAL_CURRENCY = "vc";

    /// <summary>
    /// The character IDs run char1 to char21 in step with their constant names, with no gaps in the
    /// numbering.
    /// </summary>
    public const string CHARACTER_1 = "char1";
    public const string CHARACTER_2 = "char2";
    public const string CHARACTER_3 = "char3";
    public const string CHARACTER_4 = "char4";
    public const string CHARACTER_5 = "char5";
    public const string CHARACTER_6 = "char6";
    public const string CHARACTER_7 = "char7";
    public const string CHARACTER_8 = "char8";
    public const string CHARACTER_9 = "char9";
    public const string CHARACTER_10 = "char10";
    public const string CHARACTER_11 = "char11";
    public const string CHARACTER_12 = "char12";
    public const string CHARACTER_13 = "char13";
    public const string CHARACTER_14 = "char14";
    public const string CHARACTER_15 = "char15";
    public const string CHARACTER_16 = "char16";
    public const string CHARACTER_17 = "char17";
    public const string CHARACTER_18 = "char18";
    public const string CHARACTER_19 = "char19";
    public const string CHARACTER_20 = "char20";
    public const string CHARACTER_21 = "char21";
}
