/*
 * Credit offers are built in two steps: construct, then call Init, which sets Credits and any
 * extra values and returns the same object typed as Incentive. The retention kind also keeps a day
 * count and a notification id; Credits can be set only from a subclass.
 */
namespace Engine
{
    /// <summary>
    /// Free credits offered to bring the player back
    /// </summary>
    public class Incentive
    {
        public int Credits { get; protected set; }
    }

    public class RetentionIncentive : Incentive
    {
        public double Days { get; private set; }
        public int NotificationId { get; private set; }

        public Incentive Init(double days, int credits, int notificationId)
        {
            Days = days;
            Credits = credits;
            NotificationId = notificationId;
            return this;
        }
    }

    public class NoonIncentive : Incentive
    {
        public Incentive Init(int credits)
        {
            Credits = credits;
            return this;
        }
    }
}
