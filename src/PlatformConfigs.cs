// The platform's SDK settings: each holds its constructor's values.
namespace Engine
{
    /// <summary>
    /// Each settings class keeps its values exactly as passed; the setters are private, so nothing
    /// outside the class can change them after construction.
    /// </summary>
    public class FlurryConfig
    {
        public string ApiKey1 { get; private set; }
        public string ApiKey2 { get; private set; }

        /// <summary>
        /// No argument is checked: null or empty strings are stored as they are.
        /// </summary>
        public FlurryConfig(string apiKey1, string apiKey2)
        {
            ApiKey1 = apiKey1;
            ApiKey2 = apiKey2;
        }
    }

    public class AdjustConfig
    {
        public string AppToken { get; private set; }

        public AdjustConfig(string appToken)
        {
            AppToken = appToken;
        }
    }

    public class ChartboostConfig
    {
        public string AppId { get; private set; }
        public string AppSignature { get; private set; }

        public ChartboostConfig(string appId, string appSignature)
        {
            AppId = appId;
            AppSignature = appSignature;
        }
    }

    public class GooglePaymentConfig
    {
        public string LicenseKey { get; private set; }

        public GooglePaymentConfig(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }

    public class RateAppConfig
    {
        public string StoreUrl { get; private set; }

        public RateAppConfig(string storeUrl)
        {
            StoreUrl = storeUrl;
        }
    }

    public class AdMobConfig
    {
        public string AdUnitId { get; private set; }

        public AdMobConfig(string adUnitId)
        {
            AdUnitId = adUnitId;
        }
    }

    public class ApplovinConfig
    {
    }

    public class AmplitudeConfig
    {
        public string ApiKey { get; private set; }
        public string SecretKey { get; private set; }

        public AmplitudeConfig(string apiKey, string secretKey)
        {
            ApiKey = apiKey;
            SecretKey = secretKey;
        }
    }

    public class ParseConfig
    {
        public string ApplicationId { get; private set; }
        public string ClientKey { get; private set; }

        public ParseConfig(string applicationId, string clientKey)
        {
            ApplicationId = applicationId;
            ClientKey = clientKey;
        }
    }

    public class BugsnagConfig
    {
        public string ApiKey { get; private set; }
        public Bugsnag.LogSeverity NotifyLevel { get; private set; }

        /// <summary>
        /// The notify level is a Bugsnag.LogSeverity, which in this program has Error as its only
        /// value.
        /// </summary>
        public BugsnagConfig(string apiKey, Bugsnag.LogSeverity notifyLevel)
        {
            ApiKey = apiKey;
            NotifyLevel = notifyLevel;
        }
    }
}
