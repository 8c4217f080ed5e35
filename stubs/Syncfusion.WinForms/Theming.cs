// Stands in for Syncfusion's theming framework (BaseControl, SkinManager, the ThemeChanged event types):
// a control carries a ThemeName; the application theme set through SkinManager is taken by controls made later.
// Written from the calls of parts 004 and 005; not Syncfusion's code.
using System;
using System.Windows.Forms;
using Syncfusion.WinForms.Theme;

namespace Syncfusion.WinForms.Theme
{
    /// <summary>The data of a ThemeChanged event.</summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        /// <summary>Initializes the data with the new theme's name.</summary>
        public ThemeChangedEventArgs(string themeName)
        {
            this.ThemeName = themeName;
        }

        /// <summary>Gets the new theme's name.</summary>
        public string ThemeName { get; }
    }
}

namespace Syncfusion.Windows.Forms.Events
{
    /// <summary>Handles a control's ThemeChanged event.</summary>
    public delegate void ThemeChangedEventHandler(object sender, ThemeChangedEventArgs e);
}

namespace Syncfusion.Windows.Forms.Core
{
    /// <summary>A control that carries a theme name.</summary>
    public class BaseControl : Control
    {
        private string themeName = string.Empty;

        /// <summary>Gets or sets the name of the control's theme; a change calls <see cref="OnThemeNameChanged"/>.</summary>
        public string ThemeName
        {
            get
            {
                return this.themeName;
            }

            set
            {
                value = value ?? string.Empty;
                if (this.themeName != value)
                {
                    this.themeName = value;
                    this.OnThemeNameChanged(value);
                }
            }
        }

        /// <summary>Called after the theme name changed: raises the ThemeChanged event and repaints.</summary>
        public virtual void OnThemeNameChanged(string themeName)
        {
            this.RaiseThemeChanged(this, new ThemeChangedEventArgs(themeName));
            this.Invalidate(true);
        }

        /// <summary>Gets the name under which a theme styles the control.</summary>
        public virtual string GetControlName(string controlName)
        {
            return controlName;
        }

        /// <summary>Raises the ThemeChanged event; derived controls that have the event raise it.</summary>
        protected virtual void RaiseThemeChanged(object sender, ThemeChangedEventArgs args)
        {
        }
    }
}

namespace Syncfusion.Windows.Forms
{
    using Syncfusion.Windows.Forms.Core;

    /// <summary>Applies themes to controls.</summary>
    public static class SkinManager
    {
        private static string applicationVisualTheme;

        /// <summary>Gets whether an application theme was set.</summary>
        public static bool IsThemeChanged { get; private set; }

        /// <summary>Gets or sets the theme that controls made from now on take.</summary>
        public static string ApplicationVisualTheme
        {
            get
            {
                return applicationVisualTheme;
            }

            set
            {
                applicationVisualTheme = value;
                IsThemeChanged = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>Sets a theme on a control and on the themed controls inside it.</summary>
        public static void SetVisualStyle(Control control, string visualTheme)
        {
            if (control is BaseControl baseControl)
            {
                baseControl.ThemeName = visualTheme;
            }

            foreach (Control child in control.Controls)
            {
                SetVisualStyle(child, visualTheme);
            }
        }
    }
}
