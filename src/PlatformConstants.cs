/*
 * Central static settings for the app: identifiers, remote paths, purchase packages, starting
 * credits, incentive schedules and a list of service config objects. Field initializers run first,
 * in the order written. The static constructor then sets persistence, fills PlatformConfigs and
 * the incentives, and appends more configs. Other code reads the configs through GetConfig, as the
 * gift inbox does for FacebookGiftConfig.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Engine;

public class PlatformConstants
{
    /// <summary>
    /// Holds one config object per service, each of a different type. The empty list set here is
    /// replaced in the static constructor.
    /// </summary>
    static List<object> PlatformConfigs = new List<object>();

    public static IPersistence[] Persistence;

    public static List<Incentive> RetentionIncentives;
    public static Incentive AfterNoonIncentive;

    public static string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    public static string FACEBOOK_STAGING_APP_ID = "YOUR_FACEBOOK_STAGING_APP_ID";
    public static string FACEBOOK_LIKE_URL = "https://www.facebook.com/pages/Longhorn-Slots-Jackpot-Bonanza/FACEBOOK_PAGE_ID";
    public static string APP_PREFIX = "bf";
    public static string LINK_SCHEME = "slotsbuffalojackpot";
    public static string GAME_VERSION = "1.4.0";
    public static string STATS_GAME_VERSION = "1.4.0";
    public static string APP_TYPE = "slots";
    public static string REMOTE_BASE = "https://s3-us-west-1.amazonaws.com/example-bucket";
    /// <summary>
    /// Built from REMOTE_BASE, which must stay declared above this field: static initializers run
    /// top to bottom, and a field declared later would still be null here.
    /// </summary>
    public static string REMOTE_GAME_BASE = REMOTE_BASE + "/SlotsBuffaloJackpot";
    public static string SUPPORT_EMAIL = "support@mail.example";
    public static string SUPPORT_FAQ = "https://support.example/hc/en-us";
    public static string HIGHEST_WIN_LEADERBOARD_NAME = "BFHighestWinLeaderboard";
    
    /// <summary>
    /// Each package's first argument is built from APP_PREFIX, which therefore must also stay
    /// declared above this field.
    /// </summary>
    public static PurchaseManager PurchaseManager =
        new PurchaseManager(
            new List<PurchasePackage>
            {
                new LegacyPurchasePackage(APP_PREFIX + "_credits_2500000_9999a", 1000000.0f, 2500000.0f, 150.0f, 9999.0f, 0, 0.0f, 0),
                new LegacyPurchasePackage(APP_PREFIX + "_credits_700000_4999a", 400000.0f, 700000.0f, 75.0f, 4999.0f, 1, 0.0f, 0),
                new LegacyPurchasePackage(APP_PREFIX + "_credits_300000_1999a", 200000.0f, 300000.0f, 50.0f, 1999.0f, 2, 0.0f, 0),
                new LegacyPurchasePackage(APP_PREFIX + "_credits_78000_999a", 60000.0f, 78000.0f, 30.0f, 999.0f, 3, 0.0f, 0),   
                new LegacyPurchasePackage(APP_PREFIX + "_credits_12000_499a", 10000.0f, 12000.0f, 20.0f, 499.0f, 4, 0.0f, 0),
                new LegacyPurchasePackage(APP_PREFIX + "_credits_3300_199a", 3000.0f, 3300.0f, 10.0f, 199.0f, 5, 0.0f, 0)
            }
        );

    public static List<Sale> Sales = new List<Sale>();

    public static List<PurchasePackage> OOCv2Packages = null;

    public static double StartingCredits = 500.0;

    static PlatformConstants()
    {
        Persistence = new IPersistence[] { new LocalFilePersistence() };

        // Replaces the list from the field initializer. The configs added after the incentives go
        // onto this same list, so GetConfig finds all of them.
        PlatformConfigs = new List<object>
        {
            new FlurryConfig("YOUR_FLURRY_API_KEY_1", "YOUR_FLURRY_API_KEY_2"),
            new AdjustConfig("YOUR_ADJUST_APP_TOKEN"),
            new ChartboostConfig("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE"),

            new GooglePaymentConfig(
                "YOUR_GOOGLE_PLAY_LICENSE_KEY"
            ),

            new RateAppConfig("market://details?id=com.example.SlotsBuffaloJackpot"),

            new AdMobConfig("YOUR_ADMOB_AD_UNIT_ID"),

            new ApplovinConfig()
        };

        // Retention and after noon incentives
        RetentionIncentives = new List<Incentive>
        {
            new RetentionIncentive().Init(1.00, 25000, 11000),
            new RetentionIncentive().Init(2.00, 25000, 12000),
            new RetentionIncentive().Init(3.00, 25000, 13000),
            new RetentionIncentive().Init(5.00, 25000, 14000),
            new RetentionIncentive().Init(7.00, 25000, 15000)
        };

        AfterNoonIncentive = new NoonIncentive().Init(10000);

        //App Configs
        PlatformConfigs.Add(new AmplitudeConfig("YOUR_AMPLITUDE_API_KEY", "YOUR_AMPLITUDE_SECRET_KEY"));
        PlatformConfigs.Add(new ParseConfig("YOUR_PARSE_APPLICATION_ID", "YOUR_PARSE_CLIENT_KEY"));
        PlatformConfigs.Add(new BugsnagConfig(string.Empty, Bugsnag.LogSeverity.Error));
        // Read by the gift inbox, which takes the first gift. Its ObjectId, Message, Title and
        // JSON Data payload are passed to FacebookManager.SendGift when gifts are returned.
        PlatformConfigs.Add(new FacebookGiftConfig
        {
            Gifts = new List<OpenGraphGift>
            {
                new OpenGraphGift
                {
                    ObjectId = "YOUR_FACEBOOK_GIFT_OBJECT_ID",
                    Title = "Send Credits to your friends",
                    Message = "Gift free credits to your friends",
                    Data = "{\"type\":\"credits\"}"
                }
            }
        });
    }

    public static ConfigType GetConfig<ConfigType>() where ConfigType : class
    {
        if (PlatformConfigs == null)
        {
            return null;
        }

        var type = typeof(ConfigType);
        // Matches the exact runtime type, so a subclass of ConfigType is not found. With several
        // configs of one type the first added wins, and no match returns null.
        return PlatformConfigs.FirstOrDefault(config => config.GetType() == type) as ConfigType;
    }

    public static string[] GetPackageNames()
    {
        // Returns each package's Id in the order PurchaseManager.Packages lists them.
        return PurchaseManager.Packages.Select(p => p.Id).ToArray();
    }
}
