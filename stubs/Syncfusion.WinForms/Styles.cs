// Stands in for Syncfusion.Styles (Syncfusion's style framework): a style keeps its values in a store,
// ModifyStyle copies the values of another store into it, and an identity tells the style's owner of a change.
// Written from the calls of part 004; not Syncfusion's code.
using System;
using System.Collections.Generic;

namespace Syncfusion.Styles
{
    /// <summary>How <see cref="StyleInfoBase.ModifyStyle"/> combines another store with a style.</summary>
    public enum StyleModifyType
    {
        /// <summary>Every value set in the other store replaces the style's own.</summary>
        Override,
    }

    /// <summary>The values of a style, by property name; a value not in the store is not set.</summary>
    public class StyleInfoStore
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Gets the names of the values set.</summary>
        public IEnumerable<string> Keys => this.values.Keys;

        /// <summary>Gets whether a value is set.</summary>
        public bool HasValue(string name) => this.values.ContainsKey(name);

        /// <summary>Gets a value, or null when it is not set.</summary>
        public object GetValue(string name) => this.values.TryGetValue(name, out object value) ? value : null;

        /// <summary>Sets a value.</summary>
        public void SetValue(string name, object value) => this.values[name] = value;
    }

    /// <summary>Tells a style's owner that one of the style's values changed.</summary>
    public abstract class StyleInfoIdentityBase
    {
        /// <summary>Called after a value of <paramref name="style"/> changed.</summary>
        public abstract void OnStyleChanged(StyleInfoBase style, string propertyName);
    }

    /// <summary>The base of a style: its values live in <see cref="Store"/>.</summary>
    public abstract class StyleInfoBase : IDisposable
    {
        /// <summary>Initializes a style without owner.</summary>
        protected StyleInfoBase() : this(null)
        {
        }

        /// <summary>Initializes a style whose changes are told to <paramref name="identity"/>.</summary>
        protected StyleInfoBase(StyleInfoIdentityBase identity)
        {
            this.Identity = identity;
            this.Store = new StyleInfoStore();
        }

        /// <summary>Gets the store holding the style's values.</summary>
        public StyleInfoStore Store { get; private set; }

        private StyleInfoIdentityBase Identity { get; set; }

        /// <summary>Copies the values of <paramref name="store"/> into this style.</summary>
        public void ModifyStyle(StyleInfoStore store, StyleModifyType type)
        {
            if (store == null || store == this.Store)
            {
                return;
            }

            foreach (string name in store.Keys)
            {
                this.Store.SetValue(name, store.GetValue(name));
            }

            this.OnStyleChanged(null);
        }

        /// <summary>Releases the style.</summary>
        public virtual void Dispose()
        {
            this.Identity = null;
        }

        /// <summary>Gets a value, or <paramref name="defaultValue"/> when it is not set.</summary>
        protected T GetValue<T>(string name, T defaultValue)
        {
            return this.Store.HasValue(name) ? (T)this.Store.GetValue(name) : defaultValue;
        }

        /// <summary>Sets a value and tells the owner.</summary>
        protected void SetValue(string name, object value)
        {
            this.Store.SetValue(name, value);
            this.OnStyleChanged(name);
        }

        /// <summary>Tells the owner of a change.</summary>
        protected void OnStyleChanged(string propertyName)
        {
            if (this.Identity != null)
            {
                this.Identity.OnStyleChanged(this, propertyName);
            }
        }
    }
}
