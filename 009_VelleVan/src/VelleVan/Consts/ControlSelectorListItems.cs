/*
 * Defines the data exchanged with the user interface: string markers for control, ignore and group
 * separator values, attributes that tag types and fields for model creation, default values and
 * ignore values, and serializable item and workflow message classes. The item classes form a
 * chain. SiSItemInfoBase carries the action and visibility flags, SiSListItemInfoBase adds sorting
 * and grouping, and the range and dial items build on these. Several fields pair with an ignore
 * value declared through SiCIgnoreValueAttribute, which must equal the value its matching static
 * helper tests for. Nullable flags keep null as a state apart from true and false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

/**
 * @brief Encapsulate global definitions
 */
namespace VelleVan.Consts
{
  /**
   * @brief String templates used for communication
   */
  public class SiSStringTemplates
  {
    /// <summary>
    /// Instance copies of the static markers, filled by the constructor, so an object of this class
    /// carries the marker strings as plain fields.
    /// </summary>
    public string ignore;
    public string controlSequence;
    public string groupIdSeparator;

    public SiSStringTemplates()
    {
      ignore = SiSStringTemplates.GetIgnore();
      controlSequence = GetControlSequence();
      groupIdSeparator = GetGroupIdSeparator();
    }

    /// <summary>
    /// This and the other Is methods call Equals on the constant rather than on the argument, so a
    /// null argument yields false instead of throwing; the comparison is ordinal and
    /// case-sensitive.
    /// </summary>
    public static bool IsIgnore(string str)
    {
      return (SiSStringTemplates.GetIgnore().Equals(str));
    }

    public static bool IsControlSequence(string ctrl)
    {
      return (GetControlSequence().Equals(ctrl));
    }

    public static string GetControlSequence()
    {
      return "##CTRL##";
    }

    public static bool IsGroupIdSeparator(string str)
    {
      return (SiSStringTemplates.GetGroupIdSeparator().Equals(str));
    }

    public static string GetGroupIdSeparator()
    {
      return "##groupIdSeparator##";
    }

    public static string GetIgnore()
    {
      return "##ignore##";
    }

    /*
     * @brief Strip "ignore strings" from input
     */
    public static string StripIgnore(string str)
    {
      // Only an exact match becomes the empty string; a string that merely contains the marker,
      // such as "a##ignore##", is returned unchanged, and null passes through as null.
      string tmp = "";

      if (SiSStringTemplates.GetIgnore().Equals(str))
      {
        return tmp;
      }
      else
      {
        return str;
      }
    }
  }

  /**
   * @brief Set for attribute fields that are used to create models automatically
   */
  [AttributeUsage(
     AttributeTargets.Class | AttributeTargets.Struct
     | AttributeTargets.Property | AttributeTargets.Field
     | AttributeTargets.Interface,
     AllowMultiple = false)
  ]
  public class SiCGuiModelAttribute : System.Attribute
  {
    /// <summary>
    /// Holds either a Type or a type name string, depending on the constructor used, so readers of
    /// TypeOrName must check which one they got.
    /// </summary>
    private object _typeOrName;
    private object _parameter;

    public SiCGuiModelAttribute(Type type, object parameter)
    {
      if (type == null)
      {
        throw new System.ArgumentNullException("type");
      }

      _typeOrName = type;
      _parameter = parameter;
    }

    /// <summary>
    /// Leaves the parameter null, as the string overload without a parameter does too.
    /// </summary>
    public SiCGuiModelAttribute(Type type)
    {
      if (type == null)
      {
        throw new System.ArgumentNullException("type");
      }

      _typeOrName = type;
    }

    public SiCGuiModelAttribute(string typeName, object parameter)
    {
      if (typeName == null)
      {
        throw new System.ArgumentNullException("typeName");
      }

      _typeOrName = typeName;
      _parameter = parameter;
    }

    public SiCGuiModelAttribute(string typeName)
    {
      if (typeName == null)
      {
        throw new System.ArgumentNullException("typeName");
      }

      _typeOrName = typeName;
    }

    public virtual object TypeOrName
    {
      get
      {
        return _typeOrName;
      }
    }

    public virtual object Parameter
    {
      get
      {
        return _parameter;
      }
    }
  }

  /// <summary>
  /// A DefaultValueAttribute whose value is built on demand from a type and an optional invariant
  /// string, not stored as a constant.
  /// </summary>
  public class SiCDefaultValueFactoryAttribute : DefaultValueAttribute
  {
    private string _value;

    /// <summary>
    /// base(type) stores the Type itself as the base value; the string constructor stores the type
    /// name, which the Value getter resolves later.
    /// </summary>
    public SiCDefaultValueFactoryAttribute(Type type, string value)
        : base(type)
    {
      if (type == null)
      {
        throw new System.ArgumentNullException("type");
      }

      _value = value;
    }

    public SiCDefaultValueFactoryAttribute(string typeName, string value)
        : base(typeName)
    {
      if (typeName == null)
      {
        throw new System.ArgumentNullException("typeName");
      }

      _value = value;
    }

    public override object Value
    {
      get
      {
        // The base value works as a cache that moves from type name to Type to TypeConverter as
        // calls go on.
        object val = base.Value;

        Type type;
        System.ComponentModel.TypeConverter converter;

        if (typeof(System.ComponentModel.TypeConverter).IsAssignableFrom(val.GetType()))
        {
          converter = (System.ComponentModel.TypeConverter)val;
        }
        else
        {
          if (typeof(System.Type).IsAssignableFrom(val.GetType()))
          {
            type = (Type)val;
          }
          else
          {
            // Type.GetType throws rather than returning null when the name cannot be resolved;
            // storing the result lets later calls skip the lookup.
            type = System.Type.GetType((string)val, true);
            SetValue(type);
          }

          // With no value string, each call returns a new instance from the parameterless
          // constructor, and no converter is cached on this path.
          if (_value == null)
          {
            return Activator.CreateInstance(type);
          }

          converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
          // Caching the converter sends the next call straight to conversion, which holds because
          // _value never changes after construction.
          SetValue(converter);
        }

        // Invariant culture means a double given as "1.5" parses to 1.5 whatever decimal separator
        // the current culture uses.
        return converter.ConvertFromInvariantString(_value);
      }
    }
  }

  /**
   * @brief Set for attribute fields that mark ignore values
   */
  [AttributeUsage(
     AttributeTargets.Class | AttributeTargets.Struct
     | AttributeTargets.Property | AttributeTargets.Field
     | AttributeTargets.Interface,
     AllowMultiple = false)
  ]
  public class SiCIgnoreValueAttribute : System.Attribute
  {
    private object _value;

    /// <summary>
    /// Whatever compares this value with a field needs its boxed type to match the field's type: a
    /// boxed int 0 does not equal a boxed UInt64 0 under Equals, hence 0UL on the sort index.
    /// </summary>
    public SiCIgnoreValueAttribute(object value)
    {
      _value = value;
    }

    ///<summary>
    /// Value the attribute indicates as ignore value
    ///</summary>
    public virtual object Value
    {
      get
      {
        return _value;
      }
    }
  }

  /**
   * @brief Set for classes that shall automatically defive a view model.
   * */
  [AttributeUsage(
     AttributeTargets.Class,
     AllowMultiple = false)
  ]
  public class SiCGenerateViewModelAttribute : System.Attribute
  {
    /// <summary>
    /// Marker only: it carries no data, and only its presence on a class matters.
    /// </summary>
    public SiCGenerateViewModelAttribute()
    {
    }
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel2CADData
  {
    /// <summary>
    /// Names the element whose window state is sent and whether to enable it; the other workflow
    /// message classes follow the same pair.
    /// </summary>
    public EWorkflowMessageMapCAD eElement;
    public bool bEnableWindow;
  }

  /**
   * @brief Base item info
   */
  [Serializable]
  public class SiSItemInfoBase
  {
    public SiEMessageAction eMsgAction;
    /// <summary>
    /// DefaultValue is metadata only and does not set the field, so the parameterless constructor
    /// leaves both flags null; serializers that honor it, such as XmlSerializer, omit a field equal
    /// to true.
    /// </summary>
    [DefaultValue(true)]
    public bool? isVisible;
    [DefaultValue(true)]
    public bool? isEnabled;
    public bool? isSelected;
    public Boolean m_bHighlight;

    public SiSItemInfoBase()
    {
    }

    /// <summary>
    /// With false the result matches the parameterless constructor: enum and bool fields stay at
    /// their defaults and the nullable flags stay null.
    /// </summary>
    public SiSItemInfoBase(bool initWithDefaults)
    {
      if (initWithDefaults)
      {
        this.eMsgAction = SiEMessageAction.eMA_Create;
        this.isEnabled = true;
        this.isSelected = false;
        this.isVisible = true;
        this.m_bHighlight = true;
      }
    }

    public override string ToString()
    {
      // m_bHighlight is left out; with initWithDefaults true this prints "eMA_Create,
      // Enabled=True, Selected=False, Visible=True", and null flags print as empty.
      return String.Format("{0}, Enabled={1}, Selected={2}, Visible={3}", this.eMsgAction, this.isEnabled, this.isSelected, this.isVisible);
    }
  }

  /**
   * @brief Base item info for a list
   */
  [Serializable]
  public class SiSListItemInfoBase : SiSItemInfoBase
  {
    /// <summary>
    /// Sort index 0 means ignore; this attribute, GetSortIndexIgnore and IsSortindexIgnore all use
    /// 0 and must stay in step.
    /// </summary>
    [SiCIgnoreValue(0UL)]
    public UInt64 m_uiSortIndex;
    public string m_sGroupID;
    public string m_sGroupDescription;
    [SiCIgnoreValue(SiEGroupMode.eGM_Ignore)]
    public SiEGroupMode m_eGroupMode;
    public static UInt64 GetSortIndexIgnore()
    {
      return 0;
    }

    public static bool IsSortindexIgnore(UInt64 lValue)
    {
      return (0 == lValue) ? true : false;
    }
  }

  /// <summary>
  /// The model is named by a type name string rather than a Type, so this assembly needs no
  /// compile-time reference to the model class.
  /// </summary>
  [Serializable]
  [SiCGuiModel("SiCommonGUI.Controls.SiCSliderModel, SiCommonGUI")]
  public class SiSRangeInfo : SiSItemInfoBase
  {
    public SiERangeManipulation m_eRangeManipulation;
    public double m_dMaximum;
    public double m_dMinimum;
    public double m_dValue;
    public double m_dSmallChange;
    public double m_dLargeChange;
    public double m_dInitValue;
    public int m_iPrecision;
    public string m_sUnit;
    public double m_dSlidebarSlideFactor;
    public double m_dTickFrequency;
    public bool? m_bIsSnapToTickEnabled;

    public bool? m_tsHasValueChanges;
    public bool? m_tsIsMinMaxGUIValidationActive;

    public bool IsValid()
    {
      // Returns false only when minimum, maximum and value are all zero, so a freshly constructed
      // instance is invalid, while minimum 0, maximum 10 and value 0 is valid.
      if ((this.m_dMinimum != this.m_dMaximum) ||
        (this.m_dMinimum != this.m_dValue) ||
        (this.m_dMinimum != 0))
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    public bool IsPrecisionIgnore()
    {
      // -1 marks the precision as ignore; a fresh instance has precision 0, which is not the
      // ignore value.
      return ((-1 == this.m_iPrecision) ? true : false);
    }
  }

  /// <summary>
  /// Provides item data for dial controls.
  /// </summary>
  [Serializable]
  [SiCGenerateViewModel]
  public class SiSBagelItemInfo : SiSListItemInfoBase
  {
    public SiEBagelItemType m_eBagelItemType;
    /// <summary>
    /// Nested range data, left null by both constructors.
    /// </summary>
    public SiSRangeInfo m_rangeInfo;
    /// <summary>
    /// Child items of this same type, so dial items can nest; left null by both constructors.
    /// </summary>
    public List<SiSBagelItemInfo> m_aBagelItemList;
    [SiCIgnoreValue(SiEDisabledToolTip.eDTT_Ignore)]
    public SiEDisabledToolTip m_eDisabledToolTip;
    [SiCIgnoreValue(SiEToolTip.eTT_Ignore)]
    public SiEToolTip m_eToolTip;
    public bool? m_isCompactViewItem;
    [SiCIgnoreValue(SiEAddonIconType.eAIT_Ignore)]
    public SiEAddonIconType m_eAddonIcon;
    public bool? m_tsHasSeparatorOnTop;
    public string m_sBagelItemText;

    public bool? m_tsRecreateOnPositionChange;

    /// <summary>
    /// Sets only the item type; unlike the parameterless constructor, it leaves both tooltip fields
    /// at their enum default instead of their ignore values.
    /// </summary>
    public SiSBagelItemInfo(SiEBagelItemType type)
    {
      this.m_eBagelItemType = type;
    }

    public SiSBagelItemInfo()
    {
      this.m_eBagelItemType = SiEBagelItemType.eBIT_Unknown;
      this.m_eDisabledToolTip = SiEDisabledToolTip.eDTT_Ignore;
      this.m_eToolTip = SiEToolTip.eTT_Ignore;
    }
  }

  [Serializable]
  public class SPatientData
  {
    public int nID = 0;
    public string sName = null;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SWorkflowMessageMapLevel1Data
  {
    public EWorkflowMessageMapLevel1 eElement;
    public bool bEnableWindow;
    public bool? isVisible;
    /// <summary>
    /// Starts at the ignore value, so a message that never sets it carries that value rather than
    /// the enum's zero member.
    /// </summary>
    public SiEDisabledToolTip eTooltip = SiEDisabledToolTip.eDTT_Ignore;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel2AdministrationData
  {
    public EWorkflowMessageMapLevel2Administration eElement;
    public bool bEnableWindow;
    /// <summary>
    /// Unlike the level 1 message, visibility here is a plain bool and is sent as false when not
    /// set.
    /// </summary>
    public bool bIsVisible;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel2MillData
  {
    public EWorkflowMessageMapLevel2Mill eElement;
    public bool bEnableWindow;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel2StackCollectData
  {
    public EWorkflowMessageMapLevel2StackCollect eElement;
    public bool bEnableWindow;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel2StackDesignData
  {
    public EWorkflowMessageMapLevel2StackDesign eElement;
    public bool bEnableWindow;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel3MarginData
  {
    public EWorkflowMessageMapLevel3Margin eElement;
    public bool bEnableWindow;
  }

  /**
   * @brief Class to send enabled state of window to UI
   */
  [Serializable]
  public class SiSWorkflowMessageLevel3RestorationData
  {
    public EWorkflowMessageMapLevel3Restoration eElement;
    public bool bEnableWindow;
  }
}
