using System;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace FenraNo {
  /// <summary>
  /// abstract base class for all kind of constraints in the system
  /// </summary>
  public abstract class SiCBindableObject : Freezable {
    /// <summary>
    /// prevents the object from being frozen
    /// </summary>
    /// <param name="isChecking"></param>
    /// <returns></returns>
    protected override bool FreezeCore(bool isChecking) {
      return false;
    }

    /// <summary>
    /// create an instance of the class
    /// </summary>
    /// <returns></returns>
    protected override Freezable CreateInstanceCore() {
      return (Freezable) Activator.CreateInstance(GetType());
    }
  }
}
