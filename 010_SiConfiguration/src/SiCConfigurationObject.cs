/*
 * Serializable configuration node that carries a string Key.
 */
namespace SiConfiguration
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Objektbasierendes Configuration-Objekt
  /// </summary>
  [DataContract]
  public class SiCConfigurationObject
  {
    /// <summary>
    /// Key
    /// </summary>
    [DataMember]
    internal string Key;

    /// <summary>
    /// Key und Typ als String
    /// </summary>
    /// <returns>Gibt Key und Typ zurück</returns>
    public override string ToString()
    {
      // base.ToString() gives the runtime type's full name; for example, key "Lang" on a value
      // node yields "(Lang: SiConfiguration.SiCConfigurationValue)".
      return string.Format("({0}: {1})", this.Key, base.ToString());
    }
  }
}
