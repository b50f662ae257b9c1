  namespace SiConfiguration
  {
  using System.Runtime.Serialization;
  
  /// <summary>
  /// Spezifisches Configuration-Object für Value-Werte
  /// </summary>
  [DataContract]
  public class SiCConfigurationValue : SiCConfigurationObject
  {
    /// <summary>
    /// Wert
    /// </summary>
    [DataMember]
    internal string Value;
  }
}
