/*
 * A Selector that shows only the selected item's container and can animate the switch from the
 * previous item to the new one. Containers share a Grid panel, so they overlap and visibility
 * alone decides which one is seen. On a selection change the outgoing and incoming containers are
 * published as OldSelectedContainer and NewSelectedContainer, and ForwardStoryboard or
 * BackwardStoryboard runs depending on whether the selected index rose or fell. While a storyboard
 * runs, the old container stays visible and the base OnSelectionChanged call is held back.
 * EndStoryboard, reached from the storyboard's Completed event or from the next selection change,
 * collapses the old container and makes that deferred call.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace FenraNo
   {
    /// <summary
    /// additional Selector-Control to provide fancy transitions
    /// </summary>
    public class SiCItemSelector : Selector
       {
        static readonly ItemsPanelTemplate defaultItemsPanelTemplate;
        UIElement defaultItemContainer;

        /// <summary>
        /// Container type chosen by GetContainerType; IsItemItsOwnContainerOverride and
        /// CreateDefaultElement set it and GetContainerForItemOverride reads it, so the setting
        /// call must come first.
        /// </summary>
        Type containerType;

        /// <summary>
        /// The storyboard now running and the selection event whose base handling waits for it;
        /// both are null when no transition is pending.
        /// </summary>
        Storyboard currentStoryboard;
        SelectionChangedEventArgs currentSelectionChangedEventArgs;

        /// <summary>
        /// Static field initializers run before this body, so the read-only property keys already
        /// exist when their public DependencyProperty fields are filled in. The default panel is a
        /// Grid named PART_ItemSelectorItemsPanel, which puts every container in the same cell.
        /// </summary>
        static SiCItemSelector ( )
           {
            OldSelectedContainerProperty = OldSelectedContainerPropertyKey.DependencyProperty;
            NewSelectedContainerProperty = NewSelectedContainerPropertyKey.DependencyProperty;

            DefaultStyleKeyProperty.OverrideMetadata (typeof(SiCItemSelector), new FrameworkPropertyMetadata (typeof(SiCItemSelector)));

            var factory = new FrameworkElementFactory (typeof(Grid));
            factory.SetValue (NameProperty, "PART_ItemSelectorItemsPanel");
            defaultItemsPanelTemplate = new ItemsPanelTemplate (factory);
            ItemsPanelProperty.OverrideMetadata (typeof(SiCItemSelector), new FrameworkPropertyMetadata (defaultItemsPanelTemplate));
            }


        /// <summary>
        /// Lazily created container used as OldSelectedContainer or NewSelectedContainer when a
        /// selection change has no single container on that side, so the storyboards always have an
        /// element to target. It is discarded when the item container style or style selector
        /// changes.
        /// </summary>
        UIElement DefaultItemContainer
           {
            get
               {
                if (this.defaultItemContainer == null)
                   {
                    this.defaultItemContainer = this.CreateDefaultElement ();
                    }
                return this.defaultItemContainer;
                }
            }


        UIElement CreateDefaultElement ( )
           {
            this.containerType = this.GetContainerType (null);
            return this.GetContainerForItemOverride () as UIElement;
            }

        /// <summary>
        /// Also sets containerType for this item as a side effect. For example, if the container
        /// style targets Button and the item is itself a Button, the item is used directly;
        /// otherwise the generator asks GetContainerForItemOverride, which creates an instance of
        /// that type.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride (object item)
           {
            this.containerType = this.GetContainerType (item);

            if (this.containerType != null && item != null && this.containerType.IsAssignableFrom (item.GetType ()))
               {
                return true;
                }

            return base.IsItemItsOwnContainerOverride (item);
            }

        protected override DependencyObject GetContainerForItemOverride ( )
           {
            if (this.containerType != null)
               {
                // The chosen type needs a public parameterless constructor.
                return (DependencyObject) Activator.CreateInstance (this.containerType);
                }

            return base.GetContainerForItemOverride ();
            }

        /// <summary>
        /// The container type comes from the ItemContainerStyle's TargetType, else from the style
        /// the ItemContainerStyleSelector picks for the item with no container passed, else from
        /// ItemTemplate.DataType when that is a UIElement type; null means the base container is
        /// used.
        /// </summary>
        Type GetContainerType (object item)
           {
            Type itemContainerStyleTargetType = null;

            var itemContainerStyle = this.ItemContainerStyle;
            if (itemContainerStyle != null)
               {
                itemContainerStyleTargetType = itemContainerStyle.TargetType;
                }

            if (itemContainerStyleTargetType == null && this.ItemContainerStyleSelector != null)
               {
                itemContainerStyle = this.ItemContainerStyleSelector.SelectStyle (item, null);
                }

            if (itemContainerStyle != null)
               {
                itemContainerStyleTargetType = itemContainerStyle.TargetType;
                }

            if (itemContainerStyleTargetType != null)
               {
                return itemContainerStyleTargetType;
                }

            if (this.ItemTemplate != null)
               {
                var dataType = this.ItemTemplate.DataType as Type;
                return (dataType != null && typeof(UIElement).IsAssignableFrom (dataType)) ? dataType : null;
                }

            return null;
            }

        protected override void PrepareContainerForItemOverride (DependencyObject element, object item)
           {
            var elem = (UIElement) element;
            // Every container except the selected item's starts collapsed; later selection changes
            // switch visibility.
            elem.Visibility = (this.SelectedItem == item) ? Visibility.Visible : Visibility.Collapsed;

            base.PrepareContainerForItemOverride (element, item);
            }







        protected override void OnItemContainerStyleChanged (Style oldItemContainerStyle, Style newItemContainerStyle)
           {
            this.defaultItemContainer = null;
            base.OnItemContainerStyleChanged (oldItemContainerStyle, newItemContainerStyle);
            }


        protected override void OnItemContainerStyleSelectorChanged (StyleSelector oldItemContainerStyleSelector, StyleSelector newItemContainerStyleSelector)
           {
            // The selector only matters when no ItemContainerStyle is set, so only then is the
            // cached default container out of date.
            if (this.ItemContainerStyle == null)
               {
                this.defaultItemContainer = null;
                }
            base.OnItemContainerStyleSelectorChanged (oldItemContainerStyleSelector, newItemContainerStyleSelector);
            }


        protected override void OnSelectionChanged (SelectionChangedEventArgs e)
           {
            // A transition still running is finished first without stopping it, so its old
            // container is collapsed and its deferred selection event is passed on before this
            // change is handled.
            this.EndStoryboard (false);
            int removedIndex = -1;
            int addedIndex = -1;

            UIElement removedItem = null;
            UIElement addedItem = null;
            // Only a single removed or added item yields a container and index; multi-item
            // changes, or items without generated containers, keep index -1.
            if (e.RemovedItems != null && e.RemovedItems.Count == 1)
               {
                removedItem = (UIElement) this.ItemContainerGenerator.ContainerFromItem (e.RemovedItems [0]);
                if (removedItem != null)
                   {
                    removedIndex = this.ItemContainerGenerator.IndexFromContainer (removedItem);
                    }
                }

            if (e.AddedItems != null && e.AddedItems.Count == 1)
               {
                addedItem = (UIElement) this.ItemContainerGenerator.ContainerFromItem (e.AddedItems [0]);
                if (addedItem != null)
                   {
                    // The new container becomes visible before any storyboard starts, so it is
                    // shown during the transition.
                    addedItem.Visibility = Visibility.Visible;
                    addedIndex = this.ItemContainerGenerator.IndexFromContainer (addedItem);
                    }
                }

            this.OldSelectedContainer = removedItem != null ? removedItem : this.DefaultItemContainer;
            this.NewSelectedContainer = addedItem != null ? addedItem : this.DefaultItemContainer;

            Storyboard storyboard = null;
            // Direction comes from the indexes: moving from index 2 to 5 picks ForwardStoryboard
            // and 5 to 2 picks BackwardStoryboard. A first selection (-1 to 0) counts as forward,
            // and equal indexes, including both -1, start no animation.
            if (removedIndex < addedIndex)
               {
                storyboard = this.ForwardStoryboard;
                }
            else if (removedIndex > addedIndex)
               {
                storyboard = this.BackwardStoryboard;
                }

            // An empty storyboard is treated like none. If BeginStoryboard throws, the pending
            // state is cleared and the change completes immediately below.
            if (storyboard != null && storyboard.Children.Count > 0)
               {
                this.currentStoryboard = storyboard;
                this.currentSelectionChangedEventArgs = e;
                try
                   {
                    this.BeginStoryboard (storyboard);
                    }
                catch (System.Exception)
                   {
                    this.currentStoryboard = null;
                    this.currentSelectionChangedEventArgs = null;
                    }
                }
            // No transition is pending, so the old container is hidden and base selection handling
            // runs right away.
            if (this.currentStoryboard == null)
               {
                if (removedItem != null)
                   {
                    removedItem.Visibility = Visibility.Collapsed;
                    }
                base.OnSelectionChanged (e);
                }
            }

        /// <summary>
        /// Reached from the next OnSelectionChanged or from a storyboard's Completed event, and
        /// does nothing when no storyboard is pending. The pending fields are cleared before the
        /// base call, so a re-entrant call finds nothing left to finish.
        /// </summary>
        void EndStoryboard (bool stop)
           {
            if (this.currentStoryboard != null)
               {
                if (stop)
                   {
                    this.currentStoryboard.Stop ();
                    }
                this.currentStoryboard = null;

                var removedItem = this.OldSelectedContainer;
                if (removedItem != null)
                   {
                    removedItem.Visibility = Visibility.Collapsed;
                    }

                var e = this.currentSelectionChangedEventArgs;
                if (e != null)
                   {
                    this.currentSelectionChangedEventArgs = null;
                    base.OnSelectionChanged (e);
                    }
                }
            }


        /// <summary
        /// UIElement containing the original SelectedItem
        /// </summary
        [Category ("Animation"), Description ("Animation von diesem Element zu NewSelectedContainer")]
        public UIElement OldSelectedContainer
           {
            get
               {
                return (UIElement) this.GetValue (OldSelectedContainerPropertyKey.DependencyProperty);
                }

            private set
               {
                this.SetValue (OldSelectedContainerPropertyKey, value);
                }
            }

        /// <summary>
        /// Filled in by the static constructor from the private key, because a read-only property
        /// can only be set through that key.
        /// </summary>
        public static readonly DependencyProperty OldSelectedContainerProperty;
        private static readonly DependencyPropertyKey OldSelectedContainerPropertyKey = DependencyProperty.RegisterReadOnly ("OldSelectedContainer", typeof(UIElement), typeof(SiCItemSelector), new PropertyMetadata (null));


        /// <summary
        /// UIElement containing the newly SelectedItem
        /// </summary
        [Category ("Animation"), Description ("Animation zu diesem Element von OldSelectedContainer")]
        public UIElement NewSelectedContainer
           {
            get
               {
                return (UIElement) this.GetValue (NewSelectedContainerPropertyKey.DependencyProperty);
                }

            private set
               {
                this.SetValue (NewSelectedContainerPropertyKey, value);
                }
            }

        public static readonly DependencyProperty NewSelectedContainerProperty;
        private static readonly DependencyPropertyKey NewSelectedContainerPropertyKey = DependencyProperty.RegisterReadOnly ("NewSelectedContainer", typeof(UIElement), typeof(SiCItemSelector), new PropertyMetadata (null));


        /// <summary
        /// Gets/sets the Animation when the IndexOf the selected item rises.
        /// </summary
        [Description ("Animation Vorwärts-Scroll"), Category ("Animation")]
        public Storyboard ForwardStoryboard
           {
            get
               {
                return (Storyboard) this.GetValue (ForwardStoryboardProperty);
                }

            set
               {
                this.SetValue (ForwardStoryboardProperty, value);
                }
            }

        public static readonly DependencyProperty ForwardStoryboardProperty = DependencyProperty.Register ("ForwardStoryboard", typeof(Storyboard), typeof(SiCItemSelector),
                                                                                                            new PropertyMetadata (null, StoryboardPropertyChanged));


        /// <summary
        /// Gets/sets the Animation when the IndexOf the selected item declines.
        /// </summary
        [Description ("Animation Rückwärts-Scroll"), Category ("Animation")]
        public Storyboard BackwardStoryboard
           {
            get
               {
                return (Storyboard) this.GetValue (BackwardStoryboardProperty);
                }

            set
               {
                this.SetValue (BackwardStoryboardProperty, value);
                }
            }

        public static readonly DependencyProperty BackwardStoryboardProperty = DependencyProperty.Register ("BackwardStoryboard", typeof(Storyboard), typeof(SiCItemSelector),
                                                                                                          new PropertyMetadata (null, StoryboardPropertyChanged));


        /// <summary>
        /// Moves the Completed subscription from the old storyboard to the new one, so only the
        /// storyboards currently assigned end a transition.
        /// </summary>
        static void StoryboardPropertyChanged (DependencyObject sender, DependencyPropertyChangedEventArgs args)
           {
            SiCItemSelector itemSelector = sender as SiCItemSelector;
            if (itemSelector != null)
               {
                if (args.OldValue != args.NewValue)
                   {
                    Storyboard oldBoard = (Storyboard) args.OldValue;
                    if (oldBoard != null)
                       {
                        oldBoard.Completed -= itemSelector.Storyboard_Completed;
                        }
                    oldBoard = (Storyboard) args.NewValue;
                    if (oldBoard != null)
                       {
                        oldBoard.Completed += itemSelector.Storyboard_Completed;
                        }
                    }
                }
            }

        void Storyboard_Completed (object sender, EventArgs e)
           {
            this.EndStoryboard (false);
            }
        }
    }
