using System.Windows;
using System.Windows.Interactivity;

namespace FenraNo.Behaviors
{
	/// <summary>
	/// Behavior zur Verwaltung eines Skalier-Faktors.
    /// Auf den betroffenen Objekten können bis zu 4 (alle sind individuell einstellbar) folgende Properties
    /// definiert werden:
    /// 
    /// attached property Factor0 - double - default = 0
    /// attached property Factor1 - double - default = 0
    /// Die Property die verwendet wird, muss im Attribut "FactorIndex" angegeben werden
    /// 
    /// property ValueAt0 - double - default = 0
    /// property ValueAt1 - double - default = 0
    /// property SummandAt0 - double - default = 0
    /// property SummandAt1 - double - default = 0
    /// 
    /// dependency property CurrentValue - double
    /// dependency property TargetProperty - Eine andere DependencyProperty:
    ///                                      Der CurrentValue wird dieser anderen Property zugewiesen,
    ///                                      wenn TargetProperty besteht
    /// 
    /// Wenn FactorIndex auf 1 gesetzt wird, wird die Property Factor1 verwendet.
    /// Wird eine nicht existierende Property angesprochen, so reagiert das Behavior nicht mehr...
    /// 
    /// Die Formel für die Berechnung des CurrentValue ist:
    /// 
    /// value0 = ValueAt0 + SummandAt0
    /// value1 = ValueAt1 + SummandAt1
    /// 
    /// CurrentValue = value0 + (value1 - value0) * Factor;
	/// </summary>
	public class SiCScalarBehavior : Behavior<UIElement>
	{
		public static readonly DependencyProperty ValueAt0Property = DependencyProperty.Register(
			"ValueAt0", typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(default(double), ValuePropertyChanged));

		public static readonly DependencyProperty ValueAt1Property = DependencyProperty.Register(
			"ValueAt1", typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(default(double), ValuePropertyChanged));

		public static readonly DependencyProperty SummandAt0Property = DependencyProperty.Register(
			"SummandAt0", typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(default(double), ValuePropertyChanged));

		public static readonly DependencyProperty SummandAt1Property = DependencyProperty.Register(
			"SummandAt1", typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(default(double), ValuePropertyChanged));

        private static readonly DependencyPropertyKey CurrentValuePropertyKey = DependencyProperty.RegisterReadOnly(
            "CurrentValue", typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(default(double),CurrentValuePropertyChanged));

        /// <summary>
        /// current value
        /// </summary>
		public static readonly DependencyProperty CurrentValueProperty = CurrentValuePropertyKey.DependencyProperty;

		public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(
			"TargetProperty", typeof (DependencyProperty), typeof (SiCScalarBehavior), new FrameworkPropertyMetadata(null, TargetPropertyPropertyChanged));

		public static readonly DependencyProperty FactorIndexProperty = DependencyProperty.Register(
			"FactorIndex", typeof (int), typeof (SiCScalarBehavior), new FrameworkPropertyMetadata(0, FactorIndexPropertyChanged));

        /// <summary>
        /// Gets or sets the factor index
        /// </summary>
        public int FactorIndex
		{
			get { return (int) GetValue(FactorIndexProperty); }
			set { SetValue(FactorIndexProperty, value); }
		}

		private static void FactorIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCScalarBehavior behavior = sender as SiCScalarBehavior;

			if (behavior == null)
				return;

			behavior.factorProperty = null;

			behavior.SetFactorInternal((double)(behavior.AssociatedObject != null ? (DependencyObject)behavior.AssociatedObject : behavior).GetValue(behavior.FactorProperty));
		}

		private double factor;
    	private DependencyProperty factorProperty;

		public static readonly DependencyProperty Factor0Property = RegisterFactorPropertyInternal("Factor0");
		public static readonly DependencyProperty Factor1Property = RegisterFactorPropertyInternal("Factor1");

		/// <summary>
		/// Gets or sets the Factor
		/// </summary>
		public double Factor
		{
			get
			{
				return factor;
			}

			set
			{
				if ((factorProperty != null) && (AssociatedObject != null))
					AssociatedObject.SetValue(factorProperty, value);
				else
				{
					SetFactorInternal(value);
				}
			}
		}

		private void SetFactorInternal(double value)
		{
            factor = value;
            
			UpdateValue();
		}

		/// <summary>
		/// Gets or sets the ValueAt0
		/// </summary>
		public double ValueAt0
		{
			get { return (double) GetValue(ValueAt0Property); }
			set { SetValue(ValueAt0Property, value); }
		}

		/// <summary>
		/// Gets or sets the ValueAt1
		/// </summary>
		public double ValueAt1
		{
			get { return (double) GetValue(ValueAt1Property); }
			set { SetValue(ValueAt1Property, value); }
		}

		/// <summary>
		/// Gets or sets the SummandAt0
		/// </summary>
		public double SummandAt0
		{
			get { return (double) GetValue(SummandAt0Property); }
			set { SetValue(SummandAt0Property, value); }
		}

		/// <summary>
		/// Gets or sets the SummandAt1
		/// </summary>
		public double SummandAt1
		{
			get { return (double) GetValue(SummandAt1Property); }
			set { SetValue(SummandAt1Property, value); }
		}

		/// <summary>
		/// Gets or sets the CurrentValue
		/// </summary>
		public double CurrentValue
		{
			get { return (double) GetValue(CurrentValuePropertyKey.DependencyProperty); }
			private set { SetValue(CurrentValuePropertyKey, value); }
		}

		private static void CurrentValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCScalarBehavior behavior = sender as SiCScalarBehavior;

			if (behavior == null)
				return;

			behavior.UpdateList((double) args.NewValue);
		}

		private void UpdateList(double value)
		{
			if (AssociatedObject != null)
			{
                DependencyProperty associatedDependencyProperty = TargetProperty;
                
                if(associatedDependencyProperty != null)
                    AssociatedObject.SetValue(associatedDependencyProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the TargetProperty
		/// </summary>
		public DependencyProperty TargetProperty
		{
			get { return (DependencyProperty) GetValue(TargetPropertyProperty); }
			set { SetValue(TargetPropertyProperty, value); }
		}

		private static void TargetPropertyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCScalarBehavior behavior = sender as SiCScalarBehavior;

			if (behavior == null)
				return;

            behavior.UpdateList(behavior.CurrentValue);
		}

		private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCScalarBehavior behavior = sender as SiCScalarBehavior;

			if (behavior == null)
				return;

			behavior.UpdateValue();
		}

		private void UpdateValue()
		{
			double value0 = ValueAt0 + SummandAt0;
			double value1 = ValueAt1 + SummandAt1;

			CurrentValue = value0 + (value1 - value0)*factor;
		}

		public DependencyProperty FactorProperty
		{
			get {
                if(factorProperty == null)
                {
                    int index = FactorIndex;

                    factorProperty = SiCWpfTools.GetProperty(this, "Factor" + index);
                }
                return factorProperty; 
            }
		}

        protected override void OnAttached()
		{
			base.OnAttached();

			SetFactorInternal((double)AssociatedObject.GetValue(FactorProperty));

			UpdateList(CurrentValue);
		}

		private static DependencyProperty RegisterFactorPropertyInternal(string name)
		{
            return DependencyProperty.RegisterAttached(
				name, typeof (double), typeof (SiCScalarBehavior), new PropertyMetadata(0.0, FactorPropertyChanged, CoerceFactorCallback));
		}

    	private static void FactorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
            foreach (DependencyObject behavior in Interaction.GetBehaviors(sender))
			{
				SiCScalarBehavior scalarBehavior = behavior as SiCScalarBehavior;

				if((scalarBehavior != null) && (scalarBehavior.FactorProperty == args.Property))
				{
					scalarBehavior.SetFactorInternal((double)args.NewValue);
				}
			}
		}

		private static object CoerceFactorCallback(DependencyObject d, object baseValue)
		{
			double value = (double) baseValue;

			if (value < 0)
				return 0.0;

			if (value > 1)
				return 1.0;

			return value;
		}

        public static double GetFactor0(DependencyObject obj)
        {
            return (double)obj.GetValue(Factor0Property);
        }

        public static void SetFactor0(DependencyObject obj, double value)
        {
            obj.SetValue(Factor0Property, value);
        }

        public static double GetFactor1(DependencyObject obj)
        {
            return (double)obj.GetValue(Factor1Property);
        }

        public static void SetFactor1(DependencyObject obj, double value)
        {
            obj.SetValue(Factor1Property, value);
        }
    }
}
