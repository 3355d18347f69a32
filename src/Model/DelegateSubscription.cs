/*
 * ChangeSubscriptionMessage is the JSON body posted to select a subscription, and
 * DelegateSubscription is one listed entry.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    class ChangeSubscriptionMessage
    {
        public int Id { get; set; }
    }

    class DelegateSubscription
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
    }
}
