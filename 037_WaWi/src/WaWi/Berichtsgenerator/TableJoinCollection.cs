/*
 * Keeps a typed list of TableJoin entries in the base class's BaseList, with lookup by position or
 * by table alias. Add skips an entry the list already contains. The array constructor goes through
 * Add, so duplicates in the array are dropped.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Berichtsgenerator;

public class TableJoinCollection : WindowsControlLibrary.Base.ZephirBaseCollection
{
    public TableJoin this[int Index]
    {
        get
        {
            return (TableJoin)base.BaseList[Index];
        }
        set
        {
            base.BaseList[Index] = value;
        }
    }

    public TableJoin this[string alias]
    {
        get
        {
            // The first join whose alias equals the argument exactly, with case counted, is
            // returned; when none matches, ArgumentOutOfRangeException is thrown.
            foreach (TableJoin current in base.BaseList)
            {
                if (current.Tabelle.Table.Alias == alias)
                {
                    return current;
                }
            }
            throw new ArgumentOutOfRangeException(WindowsControlLibrary.Globalization.Sprachtools.Translate("alias"));
        }
    }

    public TableJoinCollection(TableJoin[] Array)
    {
        foreach (TableJoin AN in Array)
        {
            Add(AN);
        }
    }

    public void Add(TableJoin AN)
    {
        if (base.BaseList.IndexOf(AN) == -1)
        {
            base.BaseList.Add(AN);
        }
    }

    public void Clear()
    {
        base.BaseList.Clear();
    }

    public bool Contains(TableJoin AN)
    {
        return base.BaseList.Contains(AN);
    }

    public int IndexOf(TableJoin AN)
    {
        return base.BaseList.IndexOf(AN);
    }

    public void Remove(TableJoin AN)
    {
        base.BaseList.Remove(AN);
    }
}
