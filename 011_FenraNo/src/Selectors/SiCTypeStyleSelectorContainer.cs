/*
 * Pairs a data item type with the style used for items of exactly that type; SiCTypeStyleSelector
 * lists these pairs and compares TargetType with each item's runtime type.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace FenraNo.Selectors
{
    /// <summary>
    /// Container Klasse um ssowohl die Zielstyles als auch die typen der dazu gehörigen datasource items zu tracken
    /// </summary>
    public class SiCTypeStyleSelectorContainer : DependencyObject
    {
        #region TargetType

        /// <summary>
        /// The selector compares this for exact equality with the item's runtime type, so
        /// subclasses of this type do not match.
        /// </summary>
        public Type TargetType
        {
            get { return (Type)GetValue(TargetTypeProperty); }
            set { SetValue(TargetTypeProperty, value); }
        }

        public static readonly DependencyProperty TargetTypeProperty =
            DependencyProperty.Register("TargetType", typeof(Type), typeof(SiCTypeStyleSelectorContainer));

        #endregion

        #region TargetStyle

        /// <summary>
        /// The selector skips an entry whose style is null, even when its type matches.
        /// </summary>
        public Style TargetStyle
        {
            get { return (Style)GetValue(TargetStyleProperty); }
            set { SetValue(TargetStyleProperty, value); }
        }

        public static readonly DependencyProperty TargetStyleProperty =
            DependencyProperty.Register("TargetStyle", typeof(Style), typeof(SiCTypeStyleSelectorContainer));

        /// <summary>
        /// The parameterless constructor lets the container be created as an element in XAML.
        /// </summary>
        public SiCTypeStyleSelectorContainer() : base()
        { }

        /// <param name="targetType"></param>
        /// <param name="targetStyle"></param>
        public SiCTypeStyleSelectorContainer(Type targetType, Style targetStyle)
        {
            TargetType = targetType;
            TargetStyle = targetStyle;
        }

        #endregion
    }
}
