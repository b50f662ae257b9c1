/*
 * Restricts hit testing of an element to the filled area of a clip geometry: a point that falls
 * outside the geometry has its hit-test result cleared. The geometry comes either straight from
 * the Clip property or from a property, named by ClipPropertyName, on a source object found by
 * ClipSource, which is the referenced element when ClipSource is empty. Resolved lookups are
 * cached in fields and dropped whenever Clip, ClipSource or ClipPropertyName changes. HitTest
 * translates the hit point into the clip source's coordinates before testing it against the
 * geometry.
 */
using System.Windows;
using System.Windows.Media;
using System.Reflection;

namespace FenraNo
   {
    public class SiCHitTestClipBehavior : SiCHitTestBehavior
       {
        /// <summary>
        /// Caches used by GetClip and GetClipSource; ResetClipGeometry clears all four together.
        /// </summary>
        Geometry clipGeo = null;
        DependencyProperty clipProperty = null;
        PropertyInfo propertyInfo = null;
        DependencyObject clipSource = null;

        #region ClipProperty
        public static readonly DependencyProperty ClipProperty = DependencyProperty.Register ("Clip", typeof(Geometry), typeof(SiCHitTestClipBehavior),
                                                                                              new FrameworkPropertyMetadata (null, ClipPropertyChanged));

        public Geometry Clip
           {
            get
               {
                return (Geometry) this.GetValue (ClipProperty);
                }

            set
               {
                this.SetValue (ClipProperty, value);
                }
            }

        static void ClipPropertyChanged (DependencyObject sender, DependencyPropertyChangedEventArgs args)
           {
            SiCHitTestClipBehavior clip = sender as SiCHitTestClipBehavior;
            if (clip != null)
               {
                clip.ResetClipGeometry ();
                }
            }
        #endregion ClipProperty


        #region ClipSourceProperty
        /// <summary>
        /// Shares ClipPropertyChanged with Clip, so a new source name also clears the cached
        /// geometry and source.
        /// </summary>
        public static readonly DependencyProperty ClipSourceProperty = DependencyProperty.Register ("ClipSource", typeof(string), typeof(SiCHitTestClipBehavior),
                                                                                                    new FrameworkPropertyMetadata (null, ClipPropertyChanged));

        public string ClipSource
           {
            get
               {
                return (string) this.GetValue (ClipSourceProperty);
                }

            set
               {
                this.SetValue (ClipSourceProperty, value);
                }
            }

        #endregion ClipSourceProperty


        #region ClipPropertyNameProperty
        public static readonly DependencyProperty ClipPropertyNameProperty = DependencyProperty.Register ("ClipPropertyName", typeof(string), typeof(SiCHitTestClipBehavior),
                                                                                                          new FrameworkPropertyMetadata (null, ClipPropertyNamePropertyChanged));

        public string ClipPropertyName
           {
            get
               {
                return (string) this.GetValue (ClipPropertyNameProperty);
                }

            set
               {
                this.SetValue (ClipPropertyNameProperty, value);
                }
            }

        static void ClipPropertyNamePropertyChanged (DependencyObject sender, DependencyPropertyChangedEventArgs args)
           {
            SiCHitTestClipBehavior clip = sender as SiCHitTestClipBehavior;
            if (clip != null)
               {
                clip.ResetClipGeometry ();
                }
            }
        #endregion ClipPropertyNameProperty


        void ResetClipGeometry ()
           {
            this.clipGeo = null;
            this.clipProperty = null;
            this.propertyInfo = null;
            this.clipSource = null;
            }

        /// <summary>
        /// Resolution order: cached geometry, then the already resolved dependency property or CLR
        /// property on the source, then Clip, then a first-time lookup of ClipPropertyName. For
        /// example, with Clip null and ClipPropertyName set, the first call finds and caches the
        /// member and returns its value, and later calls read that member directly. Only a geometry
        /// taken from Clip is stored in clipGeo, so a value from a named property is read anew on
        /// every call.
        /// </summary>
        Geometry GetClip ()
           {
            if (this.clipGeo != null)
               {
                return this.clipGeo;
                }
            DependencyObject source = this.GetClipSource ();
            // Without a source nothing is resolved, and HitTest then leaves the result untouched
            // and unhandled.
            if (source == null)
               {
                return null;
                }

            Geometry geo = null;
            if (this.clipProperty != null)
               {
                geo = source.GetValue (this.clipProperty) as Geometry;
                }
            else if (this.propertyInfo != null)
               {
                geo = this.propertyInfo.GetValue (source, null) as Geometry;
                }

            bool store;
            if (geo == null)
               {
                geo = this.Clip;
                store = true;
                }
            else
               {
                store = false;
                }

            if (geo == null)
               {
                // A dependency property with that name is tried first, then a public instance CLR
                // property on the source's runtime type; whichever is found stays cached for later
                // calls, and its value is returned here directly.
                string propName = this.ClipPropertyName;
                if (!string.IsNullOrEmpty (propName))
                   {
                    this.clipProperty = SiCWpfTools.GetProperty (this.GetClipSource (), propName);
                    if (this.clipProperty != null)
                       {
                        return source.GetValue (this.clipProperty) as Geometry;
                        }
                    this.propertyInfo = source.GetType ().GetProperty (propName, BindingFlags.Instance | BindingFlags.Public);
                    if (this.propertyInfo != null)
                       {
                        return this.propertyInfo.GetValue (source, null) as Geometry;
                        }
                    }
                }

            if (geo != null)
               {
                this.GeoTransform (geo, this.GetTransform ());
                if (store)
                   {
                    this.clipGeo = geo;
                    }
                }

            return geo;
            }

        /// <summary>
        /// Skips null and identity transforms; otherwise works on a clone whose transform becomes
        /// the existing one followed by t, composed as the matrix product tr.Value * t.Value, which
        /// applies tr first.
        /// </summary>
        void GeoTransform (Geometry geo, Transform t)
           {
            if (t != null && t != Transform.Identity)
               {
                geo = geo.Clone ();
                Transform tr = geo.Transform;
                if (tr != null && tr != Transform.Identity)
                   {
                    geo.Transform = new MatrixTransform (tr.Value * t.Value);
                    }
                else
                   {
                    geo.Transform = t;
                    }
                }
            }

        Transform GetTransform ()
           {
            return null;
            }

        /// <summary>
        /// Resolved once and cached: an empty ClipSource means the referenced element itself, and
        /// any other value is looked up by name relative to that element. The debug assertion flags
        /// a name that finds nothing.
        /// </summary>
        protected virtual DependencyObject GetClipSource ()
           {
            if (this.clipSource == null)
               {
                string clipSourceName = this.ClipSource;
                if (string.IsNullOrEmpty (clipSourceName))
                   {
                    this.clipSource = this.ReferecedUIElement;
                    }
                else
                   {
                    this.clipSource = SiCWpfTools.FindName (clipSourceName, this.ReferecedUIElement);
                    }
                System.Diagnostics.Debug.Assert (this.clipSource != null);
                }
            return this.clipSource;
            }

        protected override void HitTest(object sender, SiCHitTestEventArgs e)
           {
            // A result already cleared, or already handled by another callback, is left as it is.
            if (e.Handled || e.HitTestResult == null)
               {
                return;
                }
            // Only point hit tests are filtered; geometry hit tests pass through unchanged.
            PointHitTestParameters parameters = e.HitTestParameters as PointHitTestParameters;
            if (parameters != null)
               {
                Geometry geo = this.GetClip ();
                if (geo != null)
                   {
                    Point pt = parameters.HitPoint;
                    UIElement clipSource = this.GetClipSource () as UIElement;
                    UIElement uie = this.ReferecedUIElement;
                    // The hit point is in the referenced element's coordinates; when the geometry
                    // belongs to another element, the point is translated into that element's
                    // space before the containment test.
                    if (clipSource != uie && clipSource != null && uie != null)
                       {
                        pt = uie.TranslatePoint (parameters.HitPoint, clipSource);
                        }
                    if (!geo.FillContains (pt))
                       {
                        e.HitTestResult = null;
                        }
                    // Marked handled whether the point was inside or not, as soon as a geometry
                    // was available.
                    e.Handled = true;
                    }
                }

            }
        }
    }
