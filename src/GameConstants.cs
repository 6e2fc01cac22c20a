/// <summary>
/// Holds shared tuning values and key strings in one static class: durations for cooking, burning,
/// drink filling and ketchup pouring, plus strings naming stored settings, progress, purchases and
/// dialogue counters. Every member is static readonly except checkForWatchVideo, which is a mutable
/// static field that any code can reassign at runtime.
/// </summary>
public class GameConstants
{
	public static string checkForWatchVideo;
	/// <summary>
	/// Cooking and burning are separate durations, and the cooking one is the shorter of the two.
	/// </summary>
	public static readonly float	timeOfCookingStoveItems=7f;
	public static readonly float	timeOfBurntStoveItems=20f;
	public static readonly float	timeOffillingDrinks=5f;
	public static readonly float	timeOfKitchupPouring=3f;
	/// <summary>
	/// Unlike the other durations, this one is an int.
	/// </summary>
	public static readonly int	   timeForUpdateThings=2;
	/// <summary>
	/// Changing any of these key strings changes what lookups using them find; values stored
	/// earlier under the old text are not carried over.
	/// </summary>
	public static readonly string soundStatus="soundStatus";
	public static readonly string musicStatus="musicStatus";
	public static readonly string totalCoins="totalCoins";
	public static readonly string totalScore="totalScore";
	public static readonly float  orderBoxAnimationTime=0.3f;
	public static readonly float  thinkingTimeOfCustomer=2f;
	public static readonly string levelStar="StarsOfLevel";
	public static readonly string shouldLevelScreenActive="ShouldLevelScreenActive";
	public static readonly string scrolValueConstant="ScrolValueConstant";
	public static readonly string levelNumber="LevelNumber";
	public static readonly string levelNumberItemUnlock="LevelNumberItemUnlock";
	public static readonly string levelNumberItemUnlockIndex="LevelNumberItemUnlockIndex";
	public static readonly string selectedLevelNumber="SelectedLevelNumber";
	public static readonly string selectedLevelTime="SelectedLevelTime";
	public static readonly string selectedLevelTargetCustomers="SelectedLevelTargetCustomers";
	public static readonly string selectedLevelTotalCustomers="SelectedLevelTotalCustomers";
	public static readonly string numberForGiveDataToGP="NumberForGiveDataToGP";
	/// <summary>
	/// The value keeps the same spelling as the field name, so the key text must stay exactly as
	/// written.
	/// </summary>
	public static readonly string envoinmentEffectNumber="EnvoinmentEffectNumber";
	/// <summary>
	/// Product identifier strings; each of these five has an LM counterpart below whose value
	/// differs only by a trailing lt.
	/// </summary>
	public static readonly string unlockEverythingKey="com.melrovik.streetfood.cooking.chef.unlockeverything";
	public static readonly string buySmallPackOfCoinsKey="com.melrovik.streetfood.cooking.chef.buysmallpack";
	public static readonly string buyMediumPackOfCoinsKey="com.melrovik.streetfood.cooking.chef.buymediumpack";
	public static readonly string buyLargePackOfCoinsKey="com.melrovik.streetfood.cooking.chef.buylargepack";
	public static readonly string removeAdsKey="com.melrovik.streetfood.cooking.chef.removeads";
	/// <summary>
	/// LM set: same five items, matching the ones above one to one.
	/// </summary>
	public static readonly string unlockEverythingKeyLM="com.melrovik.streetfood.cooking.chef.unlockeverythinglt";
	public static readonly string buySmallPackOfCoinsKeyLM="com.melrovik.streetfood.cooking.chef.buysmallpacklt";
	public static readonly string buyMediumPackOfCoinsKeyLM="com.melrovik.streetfood.cooking.chef.buymediumpacklt";
	public static readonly string buyLargePackOfCoinsKeyLM="com.melrovik.streetfood.cooking.chef.buylargepacklt";
	public static readonly string removeAdsKeyLM="com.melrovik.streetfood.cooking.chef.removeadslt";
	/// <summary>
	/// These two key values differ from their field names in wording and case, so search for the
	/// field name and the string value separately.
	/// </summary>
	public static readonly string isRemoveAds="isAdsRemoved";
	public static readonly string isunlockAll="isunlockAll";
	public static readonly string dialogueCounter="DialogueCounter";
	public static readonly string adsCounter="AdsCounter";
	public static readonly string isCoinsGivenToUser="IsCoinsGivenToUser";
	/// <summary>
	/// The doubled letters are part of the key text itself and must be kept as written.
	/// </summary>
	public static readonly string isLimmmitedOfferDialogueShown="IsLimmmitedOfferDialogueShown";
}
