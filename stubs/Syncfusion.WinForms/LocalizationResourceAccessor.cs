// Stands in for Syncfusion's LocalizationResourceAccessor: a control's strings come from the resources that
// SetResources names, else from "<namespace>.Localization.SR" in the control's own assembly.
// Written from the calls of part 004; not Syncfusion's code.
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Reads a control's localized strings.</summary>
    public abstract class LocalizationResourceAccessor
    {
        private ResourceManager custom;

        private ResourceManager own;

        /// <summary>Names other resources (e.g. the application's) that are asked first: "<paramref name="nameSpace"/>.Localization.SR".</summary>
        public void SetResources(Assembly controlAssembly, string nameSpace)
        {
            this.custom = new ResourceManager(nameSpace + ".Localization.SR", controlAssembly);
        }

        /// <summary>Gets a string by name, formatted with <paramref name="args"/> when given; the name itself when none is found.</summary>
        public string GetString(CultureInfo culture, string name, params object[] args)
        {
            if (this.own == null)
            {
                this.own = new ResourceManager(this.GetControlAssemblyDefaultNamespace() + ".Localization.SR", this.GetControlAssembly());
            }

            string text = Find(this.custom, culture, name) ?? Find(this.own, culture, name) ?? name;
            return args != null && args.Length > 0 ? string.Format(culture, text, args) : text;
        }

        /// <summary>Gets the assembly holding the control's resources.</summary>
        protected abstract Assembly GetControlAssembly();

        /// <summary>Gets the namespace of the control's resources.</summary>
        protected abstract string GetControlAssemblyDefaultNamespace();

        private static string Find(ResourceManager manager, CultureInfo culture, string name)
        {
            try
            {
                return manager?.GetString(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
