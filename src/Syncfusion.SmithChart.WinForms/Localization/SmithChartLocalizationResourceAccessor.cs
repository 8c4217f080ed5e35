/*
 * Routes localized string lookups through one shared accessor. SR forwards resource registration
 * and name lookups to the static Instance, which gives its base class this assembly and a fixed
 * default namespace. SmithChartResourceWrapper exposes two named strings through SR.
 */
using Syncfusion.Windows.Forms;
using System.Reflection;
using System.Text;

namespace Syncfusion.WinForms.SmithChart
{
    public class SmithChartLocalizationResourceAccessor : LocalizationResourceAccessor
    {
        public static SmithChartLocalizationResourceAccessor Instance = new SmithChartLocalizationResourceAccessor();
        protected override Assembly GetControlAssembly()
        {
            return this.GetType().Assembly;
        }
        protected override string GetControlAssemblyDefaultNamespace()
        {
            return "Syncfusion.WinForms.SmithChart";
        }
    }

    internal static class SmithChartResourceWrapper
    {
        internal static string Resistance
        {
            get
            {
                return SR.GetString("Resistance");
            }
        }

        internal static string Reactance
        {
            get
            {
                return SR.GetString("Reactance");
            }
        }
    }

    public class SR
    {
        /// <summary>
        /// This replaces the resource source for every later GetString call, because all lookups
        /// share the static Instance.
        /// </summary>
        public static void SetResources(Assembly controlAssembly, string nameSpace)
        {
            SmithChartLocalizationResourceAccessor.Instance.SetResources(controlAssembly, nameSpace);
        }
        public static string GetString(string name)
        {
            return SmithChartLocalizationResourceAccessor.Instance.GetString(null, name, null);
        }
    }
}
