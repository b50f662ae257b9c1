  namespace SiConfiguration
  {
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Spezifisches Configuration-Object für Arrays
  /// </summary>
  [DataContract]
  public class SiCConfigurationArray : SiCConfigurationObject
  {
    #region Public members
    /// <summary>
    /// Liste von Subnodes
    /// </summary>
    [DataMember]
    internal List<SiCConfigurationObject> SubNodes = new List<SiCConfigurationObject>();  
    #endregion
  }
}
