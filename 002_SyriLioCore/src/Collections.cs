/*
 * Four typed list classes wrap CollectionBase so that each holds only one item type (Axis, Result,
 * Score or Voicing), exposing a typed indexer plus Add, IndexOf, Insert and Remove that forward to
 * the inner list. ResultCollection can also write itself to a fixed XML file and read it back,
 * with Load replacing the current contents.
 */
using System;
using System.Collections;

namespace SyriLio.Core 
{
  public class AxisCollection : CollectionBase 
  {
    public Axis this[int index] 
    {
      get { return (Axis)List[index]; }
      set { List[index] = value; }
    }

    /// <summary>
    /// Returns the position of the new item, as given by IList.Add.
    /// </summary>
    public int Add(Axis value) { return (List.Add( value )); }
    public int IndexOf(Axis value) { return (List.IndexOf( value )); }
    public void Insert(int index, Axis value) { List.Insert( index, value ); }
    public void Remove(Axis value) { List.Remove( value ); }
  }

  public class ResultCollection : CollectionBase 
  {
    public Result this[int index] 
    {
      get { return (Result)List[index]; }
      set { List[index] = value; }
    }

    public int Add(Result value) { return (List.Add( value )); }
    public int IndexOf(Result value) { return (List.IndexOf( value )); }
    public void Insert(int index, Result value) { List.Insert( index, value ); }
    public void Remove(Result value) { List.Remove( value ); }
    /// <summary>
    /// XmlSerializer handles this class as a collection through its public integer indexer and
    /// typed Add, and each Save overwrites the same file.
    /// </summary>
    public void Save() 
    { 
      System.Xml.Serialization.XmlSerializer writer = 
        new System.Xml.Serialization.XmlSerializer(typeof(ResultCollection));
      System.IO.TextWriter TextWriter = new System.IO.StreamWriter(@"C:\Results.xml");
      writer.Serialize(TextWriter, this);
      TextWriter.Close();
    }
    public void Load()
    {
        // Clearing happens before the file is opened, so if opening or deserializing throws, the
        // collection is left empty.
        this.Clear();
        System.Xml.Serialization.XmlSerializer reader = 
            new System.Xml.Serialization.XmlSerializer(typeof(ResultCollection));
            System.IO.TextReader TextReader = new System.IO.StreamReader(@"C:\Results.xml");
            ResultCollection results;
            // The finally block closes the reader even when deserialization throws.
            try
            {
                results = (ResultCollection)reader.Deserialize(TextReader);
            }
            finally
            {
                TextReader.Close();
            }
            // Deserialize returns a new ResultCollection rather than filling this one, so its
            // items are copied across.
            foreach(Result result in results)
            {
                this.Add(result);
            }
    }
  }

  public class ScoreCollection : CollectionBase 
  {
    public Score this[int index] 
    {
      get { return (Score)List[index]; }
      set { List[index] = value; }
    }

    public int Add(Score value) { return (List.Add( value )); }
    public int IndexOf(Score value) { return (List.IndexOf( value )); }
    public void Insert(int index, Score value) { List.Insert( index, value ); }
    public void Remove(Score value) { List.Remove( value ); }
  }

  public class VoicingCollection : CollectionBase 
  {
    public Voicing this[int index] 
    {
      get { return (Voicing)List[index]; }
      set { List[index] = value; }
    }

    public int Add(Voicing value) { return (List.Add( value )); }
    public int IndexOf(Voicing value) { return (List.IndexOf( value )); }
    public void Insert(int index, Voicing value) { List.Insert( index, value ); }
    public void Remove(Voicing value) { List.Remove( value ); }
  }
}
