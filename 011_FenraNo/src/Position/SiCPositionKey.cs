/*
 * Position key that wraps an arbitrary object and compares by it, plus the attached PositionKey
 * property that tags an element with a key. Changes to the attached property are forwarded to
 * SiCPositionAnchor.PositionKeyChanged with the old and new key.
 */
using System.Windows;
using FenraNo.ContextFx;

namespace FenraNo.Position
{
    public class SiCPositionKey : SiIPositionKey
    {
        public static readonly DependencyProperty PositionKeyProperty =
            DependencyProperty.RegisterAttached("PositionKey",
            typeof(SiIPositionKey), typeof(SiCPositionKey),
            new FrameworkPropertyMetadata(null, PositionKeyPropertyChanged));

        /// <summary>
        /// Each construction also calls EnsureFollowerGroup on the shared SiCContextManager
        /// instance.
        /// </summary>
        public SiCPositionKey(object keyObject)
        {
            KeyObject = keyObject;
            SiCContextManager.Instance.EnsureFollowerGroup();
        }

        public object KeyObject { get; private set; }

        /// <summary>
        /// A SiCPositionKey pattern is compared key to key; any other pattern is compared with the
        /// wrapped object. Example: a key wrapping "A" matches both "A" and another key wrapping
        /// "A".
        /// </summary>
        public bool IsMatchTo(object patternKey, bool compareExact)
        {
            if (patternKey is SiCPositionKey)
            {
                return Equals(patternKey);
            }

            return object.Equals(KeyObject, patternKey);
        }

        /// <summary>
        /// Agrees with Equals: it uses the wrapped object's hash, or 0 for null, so two keys
        /// wrapping null are equal and hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (KeyObject != null)
            {
                return KeyObject.GetHashCode();
            }

            return 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            SiCPositionKey other = obj as SiCPositionKey;
            if (other == null)
            {
                return false;
            }

            return object.Equals(KeyObject, other.KeyObject);
        }

        public override string ToString()
        {
            object keyObject = KeyObject;
            if (keyObject != null)
            {
                return keyObject.ToString();
            }

            return base.ToString();
        }

        public static SiIPositionKey GetPositionKey(DependencyObject obj)
        {
            return (SiIPositionKey)obj.GetValue(PositionKeyProperty);
        }

        public static void SetPositionKey(DependencyObject obj, SiIPositionKey value)
        {
            obj.SetValue(PositionKeyProperty, value);
        }

        private static void PositionKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCPositionAnchor.PositionKeyChanged(sender,
                (SiIPositionKey)args.OldValue,
                (SiIPositionKey)args.NewValue);
        }

        /// <summary>
        /// The attached value wins. An object that itself implements SiIPositionKey is the
        /// fallback, and the result is null otherwise.
        /// </summary>
        public static SiIPositionKey FindPositionKey(DependencyObject obj)
        {
            SiIPositionKey positionKey = SiCPositionKey.GetPositionKey(obj);
            if (positionKey == null)
            {
                positionKey = obj as SiIPositionKey;
            }

            return positionKey;
        }
    }
}
