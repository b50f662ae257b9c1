/*
 * Base classes for list items that report property changes both to ordinary listeners and up their
 * parent chain. SiCItemNotifyObject holds IsVisible and IsEnabled, plus a parent and a container
 * that can be set only through SiIChildObjectInternal. Every notification raises PropertyChanged,
 * then passes the same name to the parent's OnItemPropertyChanged, which runs its own hook and
 * forwards it again; each ancestor in the chain therefore sees the change along with the original
 * item. SiCSelectableItemNotifyObject adds IsSelected on top.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FenraNo.Data;

namespace FenraNo.Base
{
    /// <summary>
    /// 列表数据项
    /// <para>IsVisible为界面控制参数，可保存到.config中</para>
    /// </summary>
    public abstract class SiCItemNotifyObject : DependencyObject, INotifyPropertyChanged, SiIItemObject, SiIChildObjectInternal, SiIChildObject
    {
        public const string PropIsVisible = "IsVisible";

        #region IsVisible
        bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // An equal value fires nothing. The hook runs before PropertyChanged, so
                // subclasses act before listeners see the change.
                if (_isVisible != value)
                {
                    _isVisible = value;
                    OnIsVisibleChanged(EventArgs.Empty);
                    OnPropertyChanged(PropIsVisible);
                }
            }
        }

        protected virtual void OnIsVisibleChanged(EventArgs eventArgs) { }
        #endregion

        #region IsEnabled
        bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnIsEnabledChanged(EventArgs.Empty);
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        protected virtual void OnIsEnabledChanged(EventArgs eventArgs) { }
        #endregion


        #region parent
        SiIItemsObject _parent;
        public SiIItemsObject Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Settable only through the explicit interface, so ordinary callers can read Parent but
        /// cannot assign it.
        /// </summary>
        SiIItemsObject SiIChildObjectInternal.ParentInternal
        {
            get { return _parent; }
            set 
            {
                if (_parent != value)
                {
                    var oldValue = _parent;
                    _parent = value;
                    // The hook receives the old parent too; an override that skips base drops the
                    // "Parent" notification.
                    OnParentChanged(oldValue, value);
                }
            }
        }

        protected virtual void OnParentChanged(SiIItemsObject oldValue, SiIItemsObject newValue) 
        {
            OnPropertyChanged("Parent");
        }
        #endregion

        void SiIChildObjectInternal.OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            OnItemPropertyChanged(item, propertyName);

            // Forwards the original item rather than this, so an ancestor at any depth learns
            // which leaf changed.
            var parent = (SiIChildObjectInternal)_parent;
            if (parent != null)
            {
                parent.OnItemPropertyChanged(item, propertyName);
            }
        }

        #region container
        object _container;
        public object Container
        {
            get { return _container; }
        }

        /// <summary>
        /// SiCDataContext writes this when the item becomes an element's data context; only an
        /// actual change raises "Container".
        /// </summary>
        object SiIChildObjectInternal.ContainerInternal
        {
            get { return _container; }
            set
            {
                if (_container != value)
                {
                    _container = value;
                    OnPropertyChanged("Container");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // After the local listeners, the change goes to the parent, which can then react to
            // its members' changes without subscribing to each one.
            var parent = (SiIChildObjectInternal)_parent;
            if (parent != null)
            {
                parent.OnItemPropertyChanged(this, propertyName);
            }
        }

        protected virtual void OnItemPropertyChanged(SiIChildObject item, string propertyName) { }

        #endregion

        /// <summary>
        /// Returns no key by default; subclasses can supply one.
        /// </summary>
        public virtual object ItemKey
        {
            get { return null; }
        }
    }

    public abstract class SiCSelectableItemNotifyObject : SiCItemNotifyObject, SiISelectable
    {
        public const string IsSelectedPropertyName = "IsSelected";

        /// <summary>
        /// Starts as false. Unlike IsVisible and IsEnabled, the setter relies entirely on the hook
        /// for notification.
        /// </summary>
        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The notification lives in this hook, so an override must call base to keep IsSelected
        /// observable.
        /// </summary>
        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            OnPropertyChanged(IsSelectedPropertyName);
        }
    }
}
