/*
 * The desktop session's notification service. MainApp.InitMain creates one instance after the
 * settings upgrade when the program does not run as a web service, keeps it in a static field and
 * hands it out through MainApp.NotificationSrv; before that, or in web-service mode, each read of
 * NotificationSrv gets a new instance that is not kept. No code in the tree calls a member of it,
 * so it has none beyond its constructor.
 */
namespace TachoPlus
{
    internal class NotificationService
    {
        public NotificationService()
        {
        }
    }
}
