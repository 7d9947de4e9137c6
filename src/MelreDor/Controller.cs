/*
 * The SDK's single controller, made on first use; it owns the Service whose promo data Native's
 * promo tile shows.
 */
namespace MelreDor
{
    public class Controller
    {
        private static Controller s_Instance;

        public static Controller Instance
        {
            get
            {
                return s_Instance ?? (s_Instance = new Controller());
            }
        }

        public Service Service { get; private set; }

        private Controller()
        {
            Service = new Service();
        }
    }
}
