/*
 * Hands out one shared ViewManagerLorreVio, created on the first read of InstanceLorreVio and
 * returned unchanged on every later read.
 */
namespace Hp.LorreVio.View.Sources
{
    public static class ViewManagerFactory
    {
        private static ViewManager s_instance;

        public static ViewManager InstanceLorreVio
        {
            get
            {
                if (s_instance != null)
                {
                    return s_instance;
                }
                else
                {
                     s_instance = new ViewManagerLorreVio(); 
                }
                
                return s_instance;
            }
        }
    }
}
