/*
 * Holds the menu-level settings and the list of item proxies for a step menu as dependency
 * properties, with a generic key type for menu functions. The offset, optional-handling,
 * arrow-end, pin and primary-visibility settings are registered properties with defaults and no
 * change callbacks. GetItem looks up an item proxy by its MenuItemFunction. Because the class is
 * generic, each closed TItemKey type registers its own copy of every property under its own owner
 * type, so the same names do not clash.
 */
using System;
using System.Windows;
using FenraNo.Base;
using FenraNo.Position;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// Stellt Eigenschaften und Zugriffsmethoden fuer das Projizieren von StepItems in die SiCStepMenu-Struktur zur Verfuegung.
    /// </summary>
    /// <typeparam name="TItemKey">Typ des Keys, der die einzelnen Menu-Funktionen eindeutig kennzeichnet.</typeparam>
    public class SiCStepMenuProxy<TItemKey> : SiCItemsDependencyObject<SiIPositionKey, SiCStepMenuItemProxy<TItemKey>>
    {
        #region Properties

        /// <summary>
        /// Static fields are initialized in textual order, so this value is read once when
        /// PositionOffsetProperty is registered. Thickness is a value type, so assigning to this
        /// field later does not change the registered default.
        /// </summary>
        public static Thickness DefaultPositionOffset = new Thickness(0, 0, 0, 90.5);
        public static Thickness AcquireFieldPositionOffset = new Thickness(0, 0, 0, 150);

        public static readonly DependencyProperty PositionOffsetProperty =
            DependencyProperty.Register(
                "PositionOffset", typeof(Thickness), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(DefaultPositionOffset));

        public Thickness PositionOffset
        {
            get { return (Thickness)this.GetValue(PositionOffsetProperty); }
            set { this.SetValue(PositionOffsetProperty, value); }
        }


        /// <summary>
        /// The defaults of this and the following flags come from the shared boxed values on
        /// SiCItemDependencyObject, and no callbacks react to their changes.
        /// </summary>
        public static readonly DependencyProperty CanOptionalsCollapseProperty =
            DependencyProperty.Register(
                "CanOptionalsCollapse", typeof(Boolean), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(SiCItemDependencyObject.TrueBox));

        public bool CanOptionalsCollapse
        {
            get { return (bool)this.GetValue(CanOptionalsCollapseProperty); }
            set { this.SetValue(CanOptionalsCollapseProperty, value); }
        }

        public static readonly DependencyProperty AreOptionalsExpandedProperty =
            DependencyProperty.Register(
                "AreOptionalsExpanded", typeof(Boolean), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(SiCItemDependencyObject.TrueBox));

        public bool AreOptionalsExpanded
        {
            get { return (bool)this.GetValue(AreOptionalsExpandedProperty); }
            set { this.SetValue(AreOptionalsExpandedProperty, value); }
        }

        public static readonly DependencyProperty HasArrowEndProperty =
            DependencyProperty.Register(
                "HasArrowEnd", typeof(Boolean), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(SiCItemDependencyObject.FalseBox));

        public bool HasArrowEnd
        {
            get { return (bool)this.GetValue(HasArrowEndProperty); }
            set { this.SetValue(HasArrowEndProperty, value); }
        }

        public static readonly DependencyProperty IsPinableProperty =
            DependencyProperty.Register(
                "IsPinable", typeof(Boolean), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(SiCItemDependencyObject.FalseBox));

        public bool IsPinable
        {
            get { return (bool)this.GetValue(IsPinableProperty); }
            set { this.SetValue(IsPinableProperty, value); }
        }

        public static readonly DependencyProperty IsPrimaryVisibilityProperty =
            DependencyProperty.Register(
                "IsPrimaryVisibility", typeof(Boolean), typeof(SiCStepMenuProxy<TItemKey>),
                new FrameworkPropertyMetadata(SiCItemDependencyObject.TrueBox));

        public bool IsPrimaryVisibility
        {
            get { return (bool)this.GetValue(IsPrimaryVisibilityProperty); }
            set { this.SetValue(IsPrimaryVisibilityProperty, value); }
        }

        #endregion Properties


        #region Methods

        public SiCStepMenuItemProxy<TItemKey> GetItem(TItemKey function)
        {
            // Linear search in list order, so with duplicate keys the earliest proxy wins, and a
            // missing key gives null.
            foreach (var item in this.Items)
            {
                // The static object.Equals treats two nulls as equal, so a null key matches the
                // first proxy whose MenuItemFunction is null; otherwise it compares with the
                // Equals method of the proxy's function value.
                if (object.Equals(item.MenuItemFunction, function))
                    return item;
            }

            return null;
        }
        #endregion


        public override string ToString()
        {
            // Shows the GuiElementKey as display text. Convert.ToString handles a null key without
            // throwing.
            return Convert.ToString(GuiElementKey);
        }
    }
}
