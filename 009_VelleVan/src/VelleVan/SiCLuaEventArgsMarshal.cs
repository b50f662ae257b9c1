/*
 * Holds the parameters and context passed with a Lua event and collects its results. Results is
 * created on first access, while HasResults checks without creating the list. GetParameters copies
 * a tail of the parameters into an array. ConvertToEnum turns a Lua value into an enum from a
 * member name, an integral double or the enum itself, and otherwise throws SiCLuaException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VelleVan
{
  public class SiCAPILuaEventArgs
  {
    public SiCAPILuaEventArgs(IList parameters, Object context)
    {
      this.parameters = parameters;
      this.context = context;
    }

    Object context;

    public Object Context
    {
      get { return context; }
    }

    IList parameters;
    IList results;

    public IList Parameters
    {
      get { return parameters; }
    }

    /// <summary>
    /// Creates an ArrayList the first time it is read, so handlers can append results without a
    /// null check.
    /// </summary>
    public IList Results
    {
      get
      {
        if (null == results)
        {
          results = new ArrayList();
        }
        return results;
      }
    }

    /// <summary>
    /// Reads the field rather than Results, so checking never allocates the list; an empty list
    /// counts as no results.
    /// </summary>
    public Boolean HasResults
    {
      get
      {
        if (null != results)
        {
          if (results.Count > 0)
          {
            return true;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Example: with 5 parameters and startIndex 2, offset is -2 and indices 2 to 4 fill args[0] to
    /// args[2]. A startIndex equal to the count gives an empty array, and a larger one returns
    /// null.
    /// </summary>
    public object[] GetParameters(int startIndex)
    {
      IList parameters = this.parameters;
      int count = parameters.Count;
      if (count < startIndex)
      {
        return null;
      }
      object[] args = new object[count - startIndex];
      int index = startIndex;
      if (startIndex < count)
      {
        int offset = -startIndex;
        do
        {
          args[offset + index] = parameters[index];
          index++;
        } while (index < count);
      }
      return args;
    }

    /// <summary>
    /// Conversion of Parameters to C# Enum
    /// <para>Parameter errorText supports own text for exception</para>
    /// </summary>
    /// <exception cref="SiCLuaException"/>
    public static TEnum ConvertToEnum<TEnum>(object obj, string errorText) where TEnum : Enum
    {
      // A null obj throws NullReferenceException from GetType rather than SiCLuaException; strings
      // go to Enum.Parse, which accepts member names or numeric text.
      if (obj.GetType() == typeof(String))
      {
        return (TEnum)Enum.Parse(typeof(TEnum), (String)obj);
      }
      else if (obj.GetType() == typeof(Double))
      {
        double doubleValue = (Double)obj;
        // A double is accepted only when integral: 3.0 gives 3, while 3.5 truncates to 3, differs
        // from the original and is rejected.
        int intValue = (int)doubleValue;
        if (doubleValue != intValue)
        {
          if (!String.IsNullOrWhiteSpace(errorText))
          {
            throw new SiCLuaException(String.Format("Wrong Format for {0}\n{1}", typeof(TEnum).FullName, errorText));
          }
          throw new SiCLuaException(String.Format("Wrong Format for {0}", typeof(TEnum).FullName));
        }
        // Unboxing a boxed int as TEnum succeeds only when the enum's underlying type is int;
        // other underlying types throw InvalidCastException.
        return (TEnum)(object)(intValue);
      }
      else if (obj.GetType() == typeof(TEnum))
      {
        return (TEnum)obj;
      }
      if (!String.IsNullOrWhiteSpace(errorText))
      {
        throw new SiCLuaException(String.Format("Cannot Convert Type {0} to {1}\n{2}", obj.GetType().FullName, typeof(TEnum).FullName, errorText));
      }
      throw new SiCLuaException(String.Format("Cannot Convert Type {0} to {1}", obj.GetType().FullName, typeof(TEnum).FullName));
    }

    public static TEnum ConvertToEnum<TEnum>(object obj) where TEnum : Enum
    {
      return ConvertToEnum<TEnum>(obj, null);
    }
  }

  public class SiCLuaException : Exception
  {
    public SiCLuaException(string message)
      : base(message)
    {
    }

    public SiCLuaException()
    {
    }
  }
}
