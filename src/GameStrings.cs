/*
 * Holds the player-facing texts for the incentive dialogs, the rate-app dialog and the high-roller
 * entry check as public static strings.
 */
using UnityEngine;

/// <summary>
/// The fields are static but not readonly, so any code can replace a text at runtime and every
/// later reader sees the change.
/// </summary>
public class GameStrings
{
    //============================================
    // Incentive Dialog Strings
    //============================================
    public static string DailyBonusIncentiveTitle =
        "Your coin bonus is ready to collect!";

    public static string DailyBonusIncentiveSubtitle =
        "Start the Jackpot Bonanza! Get your free coins now!";

    /// <summary>
    /// Each TitleAndSub text is its title and subtitle joined by one space, so editing either one
    /// means editing the combined text too.
    /// </summary>
    public static string DailyBonusIncentiveTitleAndSub =
        "Your coin bonus is ready to collect! Start the Jackpot Bonanza! Get your free coins now!";

    
    /// <summary>
    /// This text has a {0} slot that the caller must fill with the credit amount; used unformatted,
    /// the braces show.
    /// </summary>
    public static string RetentionIncentiveTitle =
        "You won {0} FREE bonus credits!";
    
    public static string RetentionIncentiveSubtitle =
        "Play now for a stampedin' bonus!";
    
    /// <summary>
    /// This combined text keeps the title but ends with a different sentence from
    /// RetentionIncentiveSubtitle.
    /// </summary>
    public static string RetentionIncentiveTitleAndSub =
        "You won {0} FREE bonus credits! Log in now to receive your free gift!";
    
    
    public static string NoonIncentiveTitle =
        "Thanks for playing Longhorn Slots Jackpot Bonanza!";
    
    public static string NoonIncentiveSubtitle =
        "LONGHORN! Get 250 free credits!";
    
    public static string NoonIncentiveTitleAndSub =
        "Thanks for playing Longhorn Slots Jackpot Bonanza! LONGHORN! Get 250 free credits!";
    
    
    public static string SaleIncentiveTitle =
        "A sale just started!";
    
    public static string SaleIncentiveSubtitle =
        "Play now for great deals on credits!";
    
    public static string SaleIncentiveTitleAndSub =
        "A sale just started! Play now for great deals on credits!";
    

    public static string RateAppDialogText =
        "The herd wants to know! How would you rate Longhorn Slots Jackpot Bonanza?";

    public static string RateAppFeedbackText =
        "If you have any suggestions or trouble with the game, please contact us!";

    public static string RateAppRequestText1 =
        "If you love Longhorn Slots Jackpot Bonanza, please write a review!";

    public static string RateAppRequestText2 =
        "5 Star reviews help us keep free updates coming.";
    
    /// <summary>
    /// This text also has a {0} slot, here for the required credit count.
    /// </summary>
    public static string HighRollerRequirementText =
        "You require at least {0} credits to enter the Lost City of Gold.";
}
