/*
 * Presents an inner list of core ZIPFile objects as a list of public ZIPFile wrappers. Reads wrap
 * each element on the way out, through the indexers, CopyTo and the enumerator. Writes unwrap on
 * the way in, so callers only deal with wrappers. Every mutating call checks the readOnly flag
 * first and throws NotSupportedException, while lookups and counts pass straight to the inner
 * list. Reading a slot that holds a core object builds a new wrapper each time, so two reads give
 * distinct wrappers over one core object.
 */
#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
using System;
using System.Collections;

///<summary>
///  A custom <b>IList</b> implementation providing various convenience methods.
///</summary>
///<remarks>
///  A custom IList implementation, providing the ability to wrap any object in an IList
///   with another class type.
///</remarks>
public sealed class ZIPFileList : IList, ICloneable {

  #region impl properties, fields

  /// <summary>
  /// Stored by reference, not copied, so changes made here show in the list handed to the
  /// constructor and the other way round.
  /// </summary>
  private IList m_List = null;
  /// <summary>
  /// Set only by the constructor; there is no setter, so a list stays read-only or writable for its
  /// whole life.
  /// </summary>
  private bool readOnly = false;
  #endregion impl properties, fields

  #region ctors
  /// <summary>
  /// Internal constructor; used to
  /// construct a ZIPFileList from a collection.
  ///  </summary>
  internal ZIPFileList (IList list, bool readOnly) {
    m_List = list;
    this.readOnly = readOnly;
  }
  #endregion ctors
	


  #region IList methods

  public int Add(object value)
  {
    if (readOnly) {
      throw new System.NotSupportedException("Operation prohibited: list is read-only.");
    }
    return (int) m_List.Add(UnwrapHelper(value));
  }


  /// <summary>
  /// Unwrapping first means the search compares underlying core objects, not the wrapper instances
  /// the caller holds.
  /// </summary>
  public bool Contains(object value)
  {
    return m_List.Contains(UnwrapHelper(value));
  }

  public int IndexOf(object value)
  {
    return (int) m_List.IndexOf(UnwrapHelper(value));
  }

  public void Insert(int index, object value)
  {
    if (readOnly) {
      throw new System.NotSupportedException("Operation prohibited: list is read-only.");
    }
    m_List.Insert(index, UnwrapHelper(value));
  }

  object IList.this[int index]
  {
    get { return WrapHelper(m_List[index]); }
    set
    {
      if (readOnly) {
        throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      }
      m_List[index] = UnwrapHelper(value);
    }
  }

  public void Remove(object value)
  {
    if (readOnly) {
      throw new System.NotSupportedException("Operation prohibited: list is read-only.");
    }
    m_List.Remove(UnwrapHelper(value));
  }

  /// <summary>
  /// The loop stops at the end of the array instead of throwing. With 5 elements, an array of
  /// length 4 and index 1, only 3 elements are copied.
  /// </summary>
  public void CopyTo(Array array, int index)
  {
    IEnumerator en = m_List.GetEnumerator();
    while (en.MoveNext() && index < array.Length)
    {
      array.SetValue(WrapHelper(en.Current), index++);
    }
  }
	
  #endregion IList methods

  #region wrap & unwrap helpers
  

  /// <summary> Wrap the specified object. </summary>
  private static object Wrap (object o) {
    // A value that is already a ZIPFile is returned as is; any other value is cast to the core
    // type.
    if (o is ZIPFile) 
      return o;
    else 
      return new ZIPFile((nsoftware.core.ZIPFile)o);
  }


  /// <summary> Unwraps the specified object; inverse of Wrap. </summary>
  private static object Unwrap (object o) {
    // Any value that is neither a core ZIPFile nor a wrapper fails the cast and throws
    // InvalidCastException.
    if (o is nsoftware.core.ZIPFile) return o; else return ((ZIPFile)o).Unwrap();
  }
	
    
  /// <summary>
  /// Null skips wrapping, so null elements are stored and read back as null.
  /// </summary>
  private object WrapHelper(object o) { 
    return o==null ? null: Wrap(o); 
  }
  

  private object UnwrapHelper(object o) { 
    return o==null ? null : Unwrap(o); 
  }
  #endregion wrap & unwrap helpers



  #region ICollection interface


	public int Count
	{
		get { return m_List.Count; }
	}

	public bool IsSynchronized
	{
		get { return m_List.IsSynchronized; }
	}

	public object SyncRoot
	{
		get { return m_List.SyncRoot; }
	}
  #endregion ICollection interface



  #region strongly typed custom methods

  /// <summary>
  /// Each item is cloned, so the two lists don't share entries. Going through Add keeps the
  /// read-only check.
  /// </summary>
  public void AddRange(ZIPFileList coll)
  {
    foreach (ZIPFile item in coll)
    {
      this.Add((ZIPFile) item.Clone());
    }
  }

  public void Clear()
  {
    if (readOnly)
      throw new System.NotSupportedException("Operation prohibited: list is read-only.");
    m_List.Clear();
  }


  #region IList interface

  public bool IsFixedSize { get { return m_List.IsFixedSize; } }
  public bool IsReadOnly { get { return readOnly; } }


  public void RemoveAt(int index)
  {
    if (readOnly) {
      throw new System.NotSupportedException("Operation prohibited: list is read-only.");
    }
    m_List.RemoveAt(index);
  }
   
  #endregion IList interface




  /// <summary>
  /// Gets or sets the element at the given index.
  ///    </summary>
  public ZIPFile this[int index]
  {
    get { return (ZIPFile)WrapHelper(m_List[index]); }
    set
    {
      if (readOnly) { 
        throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      }
      m_List[index] = UnwrapHelper(value);
    }
  }
  
  #endregion strongly typed custom methods
	
  #region IEnumerable

  /// <summary>
  /// Wrapping happens per element as the enumerator advances.
  /// </summary>
  IEnumerator IEnumerable.GetEnumerator ()
  {
    /* Implement IEnumerator through an enumerator
     * that converts each element to the corresponding respective
     * .NET type. */
    return new nsoftware.core.IPWorksZipEnumerator(m_List.GetEnumerator(), new nsoftware.core.wfc_unwrap_method(ZIPFileList.Wrap));
  }

  #endregion IEnumerable


  #region ICloneable Members
  
  /// <summary>
  /// Builds a new list of cloned elements and keeps the same readOnly flag, so edits to the clone
  /// don't reach this list.
  /// </summary>
  public Object Clone() 
  {
    Object clone;
    nsoftware.core.j2cs.ArrayList list = new nsoftware.core.j2cs.ArrayList();
    for (int i = 0; i < Count; i++)
    {
      list.Add(this[i].Clone());
    }
    clone = new ZIPFileList(list, readOnly);
    return clone;
  }
  #endregion // ICloneable
}

} // end namespace
