/*
 * Turns an object into rows of name and value text in a ListView. DwgListFiller.dump looks up a
 * dumper for the object's class in a static registry keyed by class name and passes itself to that
 * dumper's dump. The dumper then reports fields through the writeFieldValue overloads. Each
 * overload calls dumpFieldName and then dumpFieldValue, so each value lands on the row its name
 * just opened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Teigha.TD;
using Teigha.TG;
using Teigha.Core;

namespace TALLENEX.Applications.DrawingViewer.Controls
{
  /// <summary>
  /// Subclasses decide where names and values go. Each overload here only turns its value into a
  /// string before handing both on.
  /// </summary>
  abstract class OdExDwgDumper
  {
    public abstract void dumpFieldName(string fieldName);
    public abstract void dumpFieldValue(string fieldName);
    public void writeFieldValue(string name, string value) { dumpFieldName(name); dumpFieldValue(value); }
    public void writeFieldValue(string name, UInt16 value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    /// <summary>
    /// The "X" format gives uppercase hex with no prefix or padding; for example, 255 is written as
    /// "FF".
    /// </summary>
    public void writeFieldValueHex(string name, UInt16 value) { dumpFieldName(name); dumpFieldValue(value.ToString("X")); }
    public void writeFieldValue(string name, UInt32 value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValueHex(string name, UInt32 value) { dumpFieldName(name); dumpFieldValue(value.ToString("X")); }
    public void writeFieldValue(string name, double value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, OdGePoint2d value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, OdGePoint3d value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, OdGeVector3d value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    /// <summary>
    /// A colour is written as its three components, so pure red appears as "R: 255 G: 0 B: 0".
    /// </summary>
    public void writeFieldValue(string name, OdCmEntityColor value) { dumpFieldName(name); dumpFieldValue(String.Format("R: {0} G: {1} B: {2}", value.red(), value.green(), value.blue())); }
    public void writeFieldValue(string name, UInt64 value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValueHex(string name, UInt64 value) { dumpFieldName(name); dumpFieldValue(value.ToString("X")); }
    public void writeFieldValue(string name, Byte value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValueHex(string name, Byte value) { dumpFieldName(name); dumpFieldValue(value.ToString("X")); }
    /// <summary>
    /// Writes lowercase "true" or "false" rather than the "True" or "False" that bool.ToString
    /// would give.
    /// </summary>
    public void writeFieldValue(string name, bool value) { dumpFieldName(name); dumpFieldValue(value ? "true" : "false"); }
    public void writeFieldValue(string name, Int16 value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, int value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, Int64 value) { dumpFieldName(name); dumpFieldValue(value.ToString()); }
    public void writeFieldValue(string name, OdGeQuaternion value)
    {
      dumpFieldName(name);
      // The w component comes first, then x, y and z, each separated by "; ".
      dumpFieldValue(String.Format("{0}; {1}; {2}; {3}", value.w, value.x, value.y, value.z));
    }
    public void writeFieldValue(string name, OdGeMatrix2d value)
    {
      dumpFieldName(name);
      // Entries are listed column by column: [0,0], [1,0], then [0,1], [1,1].
      dumpFieldValue(String.Format("{0}; {1}; {2}; {3}", value[0,0], value[1,0], value[0,1], value[1,1]));
    }
  }

  class DwgListFiller : OdExDwgDumper
  {
    ListView m_pObjList;
    OdDbDatabase m_pDb;
    public DwgListFiller(OdDbDatabase pDb, ListView pObjList)
    {
      m_pObjList = pObjList;
      m_pDb = pDb;
    }

    /// <summary>
    /// Each field name starts a new row.
    /// </summary>
    override public void dumpFieldName(string fieldName)
    {
      m_pObjList.Items.Add(fieldName);
    }

    /// <summary>
    /// Adds the value as a subitem of the last row. If no name was written first, the list is
    /// empty, Count - 1 is -1 and the indexer throws.
    /// </summary>
    override public void dumpFieldValue(string fieldValue)
    {
      m_pObjList.Items[m_pObjList.Items.Count - 1].SubItems.Add(fieldValue);
    }

    public void dump(OdRxObject pObj)
    {
      // The as cast gives null when no dumper is registered for the class or its parents, or when
      // the one found is not an OdDbObjectDumperPE. In either case nothing is written.
      OdDbObjectDumperPE pDumper = OdDbRxObjectDumperPE.getDumper(pObj.isA()) as OdDbObjectDumperPE;
      if(pDumper != null)
        pDumper.dump(pObj, this);
    }
  }
  class OdDbRxObjectDumperPE
  {
    /// <summary>
    /// Because the registry is static, every filler shares the same registrations.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, OdDbRxObjectDumperPE> dic = new System.Collections.Generic.Dictionary<string, OdDbRxObjectDumperPE>();

    public virtual void dump(OdRxObject pObj, OdExDwgDumper pDumper)
    {
    }

    public static OdDbRxObjectDumperPE getDumper(OdRxClass c)
    {
      // Walks from the object's own class up through its parents, so the nearest registered class
      // wins. A class with no entry falls back to its parent's dumper.
      for (OdRxClass p = c; p != null; p = p.myParent())
      {
        string name = p.name();
        OdDbRxObjectDumperPE d;

        if (dic.TryGetValue(name, out d))
        {
          return d;
        }

      }

      return null;
    }
    public static void registerDumper(string name, OdDbRxObjectDumperPE d)
    {
      // Assigning through the indexer replaces any dumper already registered under the same name
      // instead of throwing.
      dic[name] = d;
    }
  }

  class OdDbObjectDumperPE : OdDbRxObjectDumperPE
  {
    public virtual OdDbObjectIterator createIterator(OdDbObject pElm, bool atBeginning, bool skipDeleted)
    {
      return null;
    }
  }
}
