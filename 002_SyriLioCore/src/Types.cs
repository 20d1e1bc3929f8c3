/*
 * Models music theory. Intervals and natural pitches are stored as semitone counts, and a note is
 * a pitch, an accidental and an octave. Scale and Chord build their note lists by transposing a
 * root note up by each interval of a Formula. Note arithmetic works on one semitone number, pitch
 * plus alter plus twelve times the octave, and transposed notes are respelled with naturals and
 * sharps only. Typed CollectionBase wrappers hold intervals, formulas, notes and quiz attempts,
 * Crypto encrypts bytes, strings and files with Rijndael, and a few plain classes carry UI, query
 * and score data.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.ComponentModel;

namespace SyriLio.Core
{

  /// <summary>
  /// Each member's value is its size in semitones, from 0 for U to 12 for O; TransposeUp and
  /// TransposeDown cast it straight to that count.
  /// </summary>
  public enum Interval
  {
    [Description("Unison")]
    U = 0,		//0 - Unison
    [Description("Minor Second")]
    m2,		//1 - Minor Second
    [Description("Major Second")]
    M2,		//2 - Major Second
    [Description("Minor Third")]
    m3,		//3 - Minor Third
    [Description("Major Third")]
    M3,		//4 - Major Third
    [Description("Perfect Fourth")]
    P4,		//5 - Perfect Fourth
    [Description("Diminished Fifth")]
    d5,		//6 - Diminished Fifth
    [Description("Perfect Fifth")]
    P5,		//7 - Perfect Fifth
    [Description("Minor Sixth")]
    m6,		//8 - Minor Sixth
    [Description("Major Sixth")]
    M6,		//9 - Major Sixth
    [Description("Minor Seventh")]
    m7,		//10 - Minor Sev
    [Description("Major Seventh")]
    M7,		//11 - Major Sev
    [Description("Octave")]
    O,		//12 - Octave
  }

  /// <summary>
  /// Values are the semitone offsets of the natural notes above C. The gaps 1, 3, 6, 8 and 10 are
  /// the notes between them, which transposition detects with Enum.IsDefined and spells as the
  /// sharp of the pitch below.
  /// </summary>
  public enum Pitch
  {
    C = 0,
    D = 2,
    E = 4,
    F = 5,
    G = 7,
    A = 9,
    B = 11
  }

  /// <summary>
  /// Member names are a letter, optionally followed by F for flat or S for sharp. The Note(Key,
  /// int) constructor reads the pitch and accidental from those characters, so renaming a member
  /// changes the note it builds. The numbers are not semitones.
  /// </summary>
  public enum Key
  {

    [Description("A")]
    A = 1,
    [Description("Ab")]
    AF = 2,
    [Description("A#")]
    AS = 3,
    [Description("B")]
    B = 4,
    [Description("Bb")]
    BF = 5,
    [Description("B#")]
    BS = 6,
    [Description("C")]
    C = 7,
    [Description("Cb")]
    CF = 8,
    [Description("C#")]
    CS = 9,
    [Description("D")]
    D = 10, 
    [Description("Db")]
    DF = 11, 
    [Description("D#")]
    DS = 12,
    [Description("E")]
    E = 13,
    [Description("Eb")]
    EF = 14, 
    [Description("E#")]
    ES = 15, 
    [Description("F")]
    F = 16, 
    [Description("Fb")]
    FF = 17, 
    [Description("F#")]
    FS = 18, 
    [Description("G")]
    G = 19, 
    [Description("Gb")]
    GF = 20, 
    [Description("G#")]
    GS = 21, 

  }

  /// <summary>
  /// Each value is the semitone shift added to a pitch wherever a note is turned into a number.
  /// </summary>
  public enum Alter
  {
    DoubleFlat = -2,
    Flat = -1,
    Natural = 0,
    Sharp = 1,
    DoubleSharp = 2
  }

  public enum Direction
  {
    Above = 1,
    Below = 2,
    Both = 3
  }

  /// <summary>
  /// NoteCollection.PlayStyle maps Harmonic to its Harmonic flag being true and Melodic to false.
  /// </summary>
  public enum Style
  {
    Melodic = 0,
    Harmonic = 1
  }

  public class IntervalCollection : CollectionBase
  {
    public Interval this[int index]
    {
      get
      {
        return (Interval)List[index];
      }
      set
      {
        List[index] = value;
      }
    }

    public int Add(Interval value)
    {
      return List.Add(value);
    }

    public int IndexOf(Interval value)
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, Interval value)
    {
      List.Insert(index, value);
    }

    public void Remove(Interval value)
    {
      List.Remove(value);
    }
  }

  /// <summary>
  /// An ordered list of intervals above a root, plus two names. ShortName stays null until set, and
  /// Scale and Chord reject a formula whose ShortName is null.
  /// </summary>
  public class Formula : IntervalCollection
  {
    private string shortName;
    private string longName;

    public string ShortName
    {
      get { return shortName; }
      set { shortName = value; }
    }

    public string LongName
    {
      get { return longName; }
      set { longName = value; }
    }

    /// <summary>
    /// Returns null while ShortName has not been set.
    /// </summary>
    public override string ToString()
    {
      return ShortName;
    }
  }
  /// <summary>
  /// Formats an Interval as its short symbol. GetFormat returns this same object whatever type is
  /// asked for.
  /// </summary>
  public class IntervalFormatInfo : IFormatProvider, ICustomFormatter
  {
    #region IFormatProvider Members

    public object GetFormat(Type formatType)
    {
      return this;
    }

    #endregion

    #region ICustomFormatter Members

    public string Format(string format, object arg, IFormatProvider formatProvider)
    {

      // The argument is turned to text and parsed back, so an Interval and its number as text are
      // both accepted, such as "7" for P5.
      Interval i = (Interval)Enum.Parse(typeof(Interval), arg.ToString());

      int val = (int)i;
      string rtn = "";
      // Only the "d" format produces a symbol; any other format, null included, returns the empty
      // string, and values outside 0 to 12 give "err".
      if (format == "d")
      {
        switch (val)
        {
          case 0:
            rtn = "U";
            break;
          case 1:
            rtn = "m2";
            break;
          case 2:
            rtn = "M2";
            break;
          case 3:
            rtn = "m3";
            break;
          case 4:
            rtn = "M3";
            break;
          case 5:
            rtn = "P4";
            break;
          case 6:
            rtn = "d5";
            break;
          case 7:
            rtn = "P5";
            break;
          case 8:
            rtn = "m6";
            break;
          case 9:
            rtn = "M6";
            break;
          case 10:
            rtn = "m7";
            break;
          case 11:
            rtn = "M7";
            break;
          case 12:
            rtn = "O";
            break;
          default:
            rtn = "err";
            break;
        }
      }

      return rtn;

    }

    #endregion
  }
  /// <summary>
  /// A note as a natural pitch, an accidental and an octave number. No method of this class reads
  /// DeltaTime or Duration; Duration starts at 500.
  /// </summary>
  public class Note : IFormattable
  {
    public Pitch Pitch;
    public Alter Alter;
    public int Octave;
    public int DeltaTime;
    public int Duration =500;

    public Note(Pitch pitch, Alter alter, int octave)
    {
      this.Pitch = pitch;
      this.Alter = alter;
      this.Octave = octave;
    }

    /// <summary>
    /// The key is turned into its member name, e.g. Key.CS gives "CS". The first letter names the
    /// pitch, and a second letter F or S sets a flat or sharp; anything else is natural.
    /// </summary>
    public Note(Key key, int octave)
    {
      string note = (Enum.Parse(typeof(Key),key.ToString())).ToString();

      this.Pitch = (Pitch)Enum.Parse(typeof(Pitch), note.Substring(0, 1));
      string alter = "";
      if (note.Length > 1)
        alter = note.Substring(1, 1);
      switch (alter)
      {
        case "F":
          this.Alter = Alter.Flat;
          break;
        case "S":
          this.Alter = Alter.Sharp;
          break;
        default: 
          this.Alter = Alter.Natural;
          break;
      }
      this.Octave = octave;
    }

    /// <summary>
    /// Notes are equal when pitch, accidental and octave all match, so enharmonic spellings such as
    /// C#4 and Db4 are not equal, although ToPlanar gives them the same hash code.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj.GetType() == this.GetType())
      {
        Note n = (Note)obj;
        if (n.Pitch == this.Pitch &&
          n.Alter == this.Alter &&
          n.Octave == this.Octave)
          return true;
        else
          return false;
      }
      else
        return false;
    }

    /// <summary>
    /// With ignoreOctaves set, only pitch and accidental are compared, so C#3 matches C#5;
    /// otherwise it falls back to the full Equals.
    /// </summary>
    public bool Equals(object obj, bool ignoreOctaves)
    {
      if (ignoreOctaves)
      {
        if (obj.GetType() == this.GetType())
        {
          Note n = (Note)obj;
          if (n.Pitch == this.Pitch &&
            n.Alter == this.Alter)
            return true;
          else
            return false;
        }
        else
          return false;
      }
      else
        return Equals(obj);

    }

    public override int GetHashCode()
    {
      return ToPlanar();
    }

    /// <summary>
    /// Joins the letter, an accidental symbol and the octave, e.g. Pitch.C, Alter.Sharp, 4 gives
    /// "C#4"; a natural adds no symbol.
    /// </summary>
    public override string ToString()
    {
      string s = "";
      s = Pitch.ToString("g");
      switch (Alter)
      {
        case Alter.Sharp:
          s += "#";
          break;
        case Alter.Flat:
          s += "b";
          break;
        case Alter.DoubleSharp:
          s += "##";
          break;
        case Alter.DoubleFlat:
          s += "bb";
          break;
      }

      s += Octave.ToString();

      return s;
    }

    public Note TransposeUp(Interval i)
    {
      return TransposeUp((int)i);
    }

    /// <summary>
    /// Works in semitones: pitch plus alter plus the shift, with the octave moved by whole twelves.
    /// Example: B4 up 2 gives 11 + 0 + 2 = 13, octave 4 + 1 = 5, remainder 1. Since 1 is not a
    /// Pitch value, the result is C#5.
    /// </summary>
    public Note TransposeUp(int semitone)
    {
      int newpitch = 0;
      int newalter = 0;
      int newoctave = 0;

      //calculate semi tone
      int p = (int)this.Pitch;
      int a = (int)this.Alter;
      int v = (p + a);
      v = v + semitone;
      newoctave = (v / 12) + this.Octave; ;
      v = v % 12;

      // C# division and remainder truncate toward zero. A sum of -1, as for Cb moved by 0, leaves
      // the octave unchanged and the remainder at -1, and this step turns it into B one octave
      // lower.
      if (v < 0)
      {
        //a flat below C (Cb) wraps into the octave below
        v = v + 12;
        newoctave--;
      }

      // Results are always spelled with a natural or a sharp, never a flat, whatever the starting
      // note's spelling.
      if (Enum.IsDefined(typeof(Pitch), v) == true)
      {
        newpitch = v;
        newalter = 0;
      }
      else
      {
        newpitch = v - 1;
        newalter = 1;
      }

      return new Note((Pitch)newpitch, (Alter)newalter, newoctave);

    }

    public Note TransposeDown(Interval i)
    {
      return TransposeDown((int)i);
    }

    /// <summary>
    /// Same semitone arithmetic as TransposeUp, but subtracting. Example: C4 down 13 gives 0 - 13 =
    /// -13 and octave 4 + (-13 / 12 = -1) = 3. The remainder -1 then wraps to 11 with octave 2, so
    /// the result is B2.
    /// </summary>
    public Note TransposeDown(int semitone)
    {
      int newpitch = 0;
      int newalter = 0;
      int newoctave = 0;

      //calculate semi tone
      int p = (int)this.Pitch;
      int a = (int)this.Alter;
      int v = (p + a);
      v = v - semitone;
      newoctave = (v / 12) + this.Octave; ;
      v = v % 12;

      // A remainder of zero is not negative, so C4 down 12 gives C3 without this step.
      if (v < 0 ) 
      {
        //a negative remainder wraps into the octave below
        v = (v + 12) % 12;
        newoctave--;
      }

      if (Enum.IsDefined(typeof(Pitch), v) == true)
      {
        newpitch = v;
        newalter = 0;
      }
      else
      {
        newpitch = v - 1;
        newalter = 1;
      }

      return new Note((Pitch)newpitch, (Alter)newalter, newoctave);
    }

    /// <summary>
    /// Maps each sharp or flat Key member to display text with # or b; natural members fall through
    /// to their own names.
    /// </summary>
    private string KeyToString(Key k)
    {
      switch (k)
      {
        case Key.AS:
          return "A#";
        case Key.BS:
          return "B#";
        case Key.CS:
          return "C#";
        case Key.DS:
          return "D#";
        case Key.ES:
          return "E#";
        case Key.FS:
          return "F#";
        case Key.GS:
          return "G#";
        case Key.AF:
          return "Ab";
        case Key.BF:
          return "Bb";
        case Key.CF:
          return "Cb";
        case Key.DF:
          return "Db";
        case Key.EF:
          return "Eb";
        case Key.FF:
          return "Fb";
        case Key.GF:
          return "Gb";
        default :
          return k.ToString();
      }
    }

    #region IFormattable Members

    /// <summary>
    /// A provider that returns an ICustomFormatter for the Note type takes over entirely. Without
    /// one, "m" gives the ToMidiString spelling, and "G", null or any other format gives ToString.
    /// </summary>
    public string ToString(string format, IFormatProvider formatProvider)
    {
      if (format == null)
      {
        format = "G";
      }
      if (formatProvider != null)
      {
        ICustomFormatter formatter =
            formatProvider.GetFormat(this.GetType()) as ICustomFormatter;
        if (formatter != null)
        {
          return formatter.Format(format, this, formatProvider);
        }
      }

      switch (format)
      {
        case "G":
          // Do nothing
          break;
        case "m":
          return ToMidiString();
      }
      return this.ToString();

    }

    #endregion
    /// <summary>
    /// Returns the semitones from the left note up to the right one, so n1 - n2 is positive when n2
    /// is higher: C4 - E4 gives 52 - 48 = 4.
    /// </summary>
    public static int operator -(Note n1, Note n2)
    {
      return n1.Difference(n2);
    }

    private int Difference(Note n2)
    {
      //Calculates the difference in semitones from this note up to n2
      int n1sm = (int)Pitch + (int)Alter + (Octave * 12);
      int n2sm = (int)n2.Pitch + (int)n2.Alter + (n2.Octave * 12);
      // Accidentals are included, so enharmonic notes such as C#4 and Db4 give 0.
      return n2sm - n1sm;
    }

    #region IFormattable Members

    public string ToString(string format)
    {
      return ToString(format, null);
    }

    public string ToString(IFormatProvider formatProvider)
    {
      return ToString(null, formatProvider);
    }

    #endregion

    /// <summary>
    /// One semitone number for the note, offset by 12: C4 gives 0 + 0 + 48 + 12 = 60, and C-1 gives
    /// 0. GetHashCode returns this value.
    /// </summary>
    public int ToPlanar()
    {

      return (int)Pitch + (int)Alter + (Octave * 12) + 12;
    }

    /// <summary>
    /// Respells single flats as the sharp or natural of the same pitch, e.g. Bb3 gives "A#3", Fb
    /// gives E, and Cb gives B in the octave below. Every other accidental, double flats included,
    /// goes through ToString unchanged.
    /// </summary>
    private string ToMidiString()
    {

      string ss = "";
      switch (this.Alter)
      {
        case Alter.Flat:
          switch (this.Pitch)
          {
            case Pitch.A:
              ss = "G#" + this.Octave.ToString();
              break;
            case Pitch.B:
              ss = "A#" + this.Octave.ToString();
              break;
            case Pitch.C:
              ss = "B" + (this.Octave - 1).ToString();
              break;
            case Pitch.D:
              ss = "C#" + this.Octave.ToString();
              break;
            case Pitch.E:
              ss = "D#" + this.Octave.ToString();
              break;
            case Pitch.F:
              ss = "E" + this.Octave.ToString();
              break;
            case Pitch.G:
              ss = "F#" + this.Octave.ToString();
              break;
          }
          break;
        default:
          ss = ToString();
          break;
      }
      return ss;
    }

    /// <summary>
    /// Constructs a Note from a string in the form of C#4 or A3.
    /// </summary>
    public static Note Parse(string s)
    {
      try
      {
        string p1 = "";		//Note
        string p2 = "";
        Pitch p = Pitch.C;
        Alter a = Alter.Natural;

        // The octave is read from the last character alone, so only single-digit octaves are read
        // as written. A non-digit there, or an empty or null string, ends in the wrapped exception
        // below.
        string o = s.Substring(s.Length - 1);
        int p3 = int.Parse(o);

        string t = s.Substring(0, s.Length - 1);
        // A two-character prefix is a letter and an accidental. Any other length keeps only the
        // first letter, so "C##4" is read as natural C4.
        if (t.Length == 2)
        {
          p1 = t.Substring(0, 1);
          p2 = t.Substring(1, 1);
        }
        else
        {
          p1 = t.Substring(0, 1);
          p2 = "";
        }

        // Only "#" and "b" are accidentals; any other second character is treated as natural.
        switch (p2)
        {
          case "#":
            a = Alter.Sharp;
            break;
          case "b":
            a = Alter.Flat;
            break;
          default:
            a = Alter.Natural;
            break;
        }

        // A letter outside A to G leaves the pitch at its starting value, C, instead of failing.
        switch (p1)
        {
          case "A":
            p = Pitch.A;
            break;
          case "B":
            p = Pitch.B;
            break;
          case "C":
            p = Pitch.C;
            break;
          case "D":
            p = Pitch.D;
            break;
          case "E":
            p = Pitch.E;
            break;
          case "F":
            p = Pitch.F;
            break;
          case "G":
            p = Pitch.G;
            break;
        }

        return new Note(p, a, p3);

      }
      catch (Exception ex)
      {
        // Every failure above is rethrown as a plain Exception, with the original kept as its
        // inner exception.
        throw new Exception("Input string was not in the right format", ex);
      }


    }

  }

  public class ButtonListData
  {
    public string Name;
    public string Text;
    public string Tag;
    public int Level;

    public ButtonListData(string name, string text,
      string tag, int level)
    {
      Name = name;
      Text = text;
      Tag = tag;
      Level = level;
    }

    /// <summary>
    /// Returns Name, not Text.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }

  }

  public class FormulaCollection : CollectionBase
  {
    public Formula this[int index]
    {
      get
      {
        return (Formula)List[index];
      }
      set
      {
        List[index] = value;
      }
    }


    /// <summary>
    /// Searches in order for the first formula with a matching ShortName. A miss returns a new
    /// empty Formula rather than null; its ShortName is null, so passing it to Scale or Chord
    /// throws InvalidFormulaException.
    /// </summary>
    public Formula this[string shortName]
    {
      get
      {
        foreach (Formula f in List)
        {
          if (f.ShortName == shortName)
            return f;
        }
        return new Formula();
      }
    }

    public int Add(Formula value)
    {
      return List.Add(value);
    }

    public int IndexOf(Formula value)
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, Formula value)
    {
      List.Insert(index, value);
    }

    public void Remove(Formula value)
    {
      List.Remove(value);
    }

  }

  public class InvalidFormulaException : Exception
  {
    public InvalidFormulaException(string message)
      : base(message)
    {
    }

  }

  /// <summary>
  /// Ordered notes with a name and a play style. Harmonic and PlayStyle read and write the same
  /// flag, where true means Style.Harmonic.
  /// </summary>
  public class NoteCollection : CollectionBase
  {
    public bool Harmonic = false;

    public Style PlayStyle
    {
      get { return Harmonic ? Style.Harmonic : Style.Melodic; }
      set { Harmonic = value == Style.Harmonic; }
    }

    /// <summary>
    /// Hands the whole collection to SyriLio.Controls.Util for playback.
    /// </summary>
    public void Play()
    {
      new SyriLio.Controls.Util().Play(this);
    }

    public Note this[int index]
    {
      get
      {
        return (Note)List[index];
      }
      set
      {
        List[index] = value;
      }
    }
    public string Name = "";

    public int Add(Note value)
    {
      return List.Add(value);
    }

    public int IndexOf(Note value)
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, Note value)
    {
      List.Insert(index, value);
    }

    public void Remove(Note value)
    {
      List.Remove(value);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Equal only when both hold the same count and each position holds an equal note under
    /// Note.Equals, so order and octaves matter.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj.GetType() == this.GetType())
      {
        NoteCollection n = (NoteCollection)obj;
        if (n.Count != this.Count)
          return false;
        for (int i = 0; i <= n.Count - 1; i++)
        {
          if (!n[i].Equals(this[i]))
            return false;
        }
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Same as Equals, except that positions are compared with octaves ignored.
    /// </summary>
    public bool Equals(object obj, bool ignoreOctaves)
    {
      if (ignoreOctaves)
      {
        if (obj.GetType() == this.GetType())
        {
          NoteCollection n = (NoteCollection)obj;
          if (n.Count != this.Count)
            return false;
          for (int i = 0; i <= n.Count - 1; i++)
          {
            if (!n[i].Equals(this[i], true))
              return false;
          }
          return true;
        }
        else
          return false;
      }
      else
        return this.Equals(obj);
    }

    /// <summary>
    /// The inner list's Contains calls Note.Equals, so a different Note object with the same pitch,
    /// accidental and octave is found.
    /// </summary>
    public bool Contains(Note value)
    {
      return List.Contains(value);
    }

    /// <summary>
    /// With ignoreOctaves set, the search walks the notes and matches any octave of the same pitch
    /// and accidental.
    /// </summary>
    public bool Contains(Note value, bool ignoreOctaves)
    {
      if (ignoreOctaves)
      {
        foreach (Note n in this)
        {
          if (n.Equals(value, true))
            return true;
        }
        return false;
      }
      else
        return this.Contains(value);
    }

    /// <summary>
    /// Each note is followed by a space, so a triad prints as "C4 E4 G4 " with a trailing space; an
    /// empty collection gives "".
    /// </summary>
    public override string ToString()
    {
      string s = "";
      foreach (Note n in this)
      {
        s += n.ToString() + " ";
      }
      return s;
    }
  }

  /// <summary>
  /// The notes of a scale built from a root and a formula. They are created once in the constructor
  /// and are not rebuilt if Formula is changed later.
  /// </summary>
  public class Scale
  {
    public Formula Formula;
    public NoteCollection Notes = new NoteCollection();

    /// <summary>
    /// A null ShortName marks an unusable formula, such as the empty one FormulaCollection returns
    /// for an unknown name.
    /// </summary>
    public Scale(Note root, Formula f)
    {
      if (f.ShortName == null)
      {
        throw new InvalidFormulaException("Invalid Scale Formula");
      }

      // Trimming digits and minus signs drops the octave from the root's text, so root C#4 with
      // LongName "Major" names the list "C# Major".
      Notes.Name = root.ToString().TrimEnd("-0123456789".ToCharArray()) + " " + f.LongName;

      //Create the formula and chord notes
      this.Formula = f;
      // Each interval is applied to the root, not to the previous note, so notes come out in
      // formula order with TransposeUp's sharp-only spelling.
      for (int i = 0; i < f.Count; i++)
      {
        Note n = root.TransposeUp(f[i]);
        Notes.Add(n);
      }

    }

    /// <summary>
    /// Scales are equal when their note lists are equal in order and octave; the formula and the
    /// name are not compared.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj.GetType() == this.GetType())
      {
        Scale s = (Scale)obj;
        if (s.Notes.Equals(this.Notes))
          return true;
        else
          return false;
      }
      else
        return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public void Play()
    {
      Notes.Play();
    }

    public override string ToString()
    {
      return Notes.Name;
    }
  }

  /// <summary>
  /// Holds a name, SQL text and two axis collections, with no logic of its own.
  /// </summary>
  public class Query
  {
    public string Name;
    public string Sql;
    public AxisCollection XAxis = new AxisCollection();
    public AxisCollection YAxis = new AxisCollection();
  }

  /// <summary>
  /// Built the same way as Scale, except that Notes.Harmonic is set, which makes the note list's
  /// PlayStyle Harmonic.
  /// </summary>
  public class Chord
  {
    public Formula Formula;
    public NoteCollection Notes = new NoteCollection();

    public Chord(Note root, Formula f)
    {
      Notes.Harmonic = true;
      if (f.ShortName == null)
      {
        throw new InvalidFormulaException("Invalid Chord Formula");
      }

      Notes.Name = root.ToString().TrimEnd("-0123456789".ToCharArray()) + " " + f.LongName;

      //Create the formula and chord notes
      this.Formula = f;
      for (int i = 0; i < f.Count; i++)
      {
        Note n = root.TransposeUp(f[i]);
        Notes.Add(n);
      }

    }

    /// <summary>
    /// Same equality rule as Scale: only the note lists are compared.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj.GetType() == this.GetType())
      {
        Chord c = (Chord)obj;
        if (c.Notes.Equals(this.Notes))
          return true;
        else
          return false;
      }
      else
        return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public void Play()
    {
      Notes.Play();
    }

    public override string ToString()
    {
      return Notes.Name;
    }
  }

  /// <summary>
  /// Symmetric Rijndael encryption with PKCS7 padding. The password overloads use
  /// PasswordDeriveBytes with a fixed salt, taking 32 bytes for a 256-bit key and then 16 bytes for
  /// the IV. GetBytes continues one derived stream, so encrypt and decrypt must keep that same call
  /// order.
  /// </summary>
  public class Crypto
  {

    /// <summary>
    /// Writes through a CryptoStream into memory, and closing it flushes the last padded block, so
    /// ToArray must come after Close. The output rounds up to whole 16-byte blocks: 20 bytes give
    /// 32, and 16 bytes also give 32.
    /// </summary>
    public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
    {
      MemoryStream ms = new MemoryStream();
      Rijndael alg = Rijndael.Create();

      alg.Padding = PaddingMode.PKCS7;

      alg.Key = Key;
      alg.IV = IV;
      CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
      cs.Write(clearData, 0, clearData.Length);
      cs.Close();
      byte[] encryptedData = ms.ToArray();
      return encryptedData;
    }
    /// <summary>
    /// The text is encoded as UTF-16 with Encoding.Unicode, and the cipher bytes are returned as
    /// Base64; Decrypt(string, string) reverses both steps.
    /// </summary>
    public static string Encrypt(string clearText, string Password)
    {
      byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      byte[] encryptedData = Crypto.Encrypt(clearBytes, 
                pdb.GetBytes(32), pdb.GetBytes(16));
      return Convert.ToBase64String(encryptedData);
    }
    public static byte[] Encrypt(byte[] clearData, string Password)
    {
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      return Crypto.Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
    }
    /// <summary>
    /// Streams the file in 4096-byte chunks. The final zero-length read is also written but adds
    /// nothing, and closing csOut writes the padded last block before the finally block closes both
    /// files.
    /// </summary>
    public static void Encrypt(string fileIn, string fileOut, string Password)
    {

      FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
      FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      Rijndael alg = Rijndael.Create();

      byte[] Key = pdb.GetBytes(32);
      byte[] IV = pdb.GetBytes(16);

      alg.Padding = PaddingMode.PKCS7;

      alg.Key = Key;
      alg.IV = IV;
      CryptoStream csOut = new CryptoStream(fsOut, alg.CreateEncryptor(), CryptoStreamMode.Write);

      int bufferLen = 4096;
      byte[] buffer = new byte[bufferLen];

      int bytesRead;
      try
      {
        do
        {
          bytesRead = fsIn.Read(buffer, 0, bufferLen);
          csOut.Write(buffer, 0, bytesRead);
        } while (bytesRead != 0);

        csOut.Close();
      }
      finally
      {
        fsOut.Close();
        fsIn.Close();
      }

    }
    /// <summary>
    /// Mirror of Encrypt(byte[], byte[], byte[]). Close strips the padding, so the result is
    /// shorter than the input.
    /// </summary>
    public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
    {

      MemoryStream ms = new MemoryStream();
      Rijndael alg = Rijndael.Create();

      alg.Padding = PaddingMode.PKCS7;

      alg.Key = Key;
      alg.IV = IV;
      CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
      cs.Write(cipherData, 0, cipherData.Length);
      cs.Close();
      byte[] decryptedData = ms.ToArray();
      return decryptedData;

    }
    /// <summary>
    /// The input must be valid Base64, and the decrypted bytes are read back as UTF-16 to match
    /// Encrypt(string, string).
    /// </summary>
    public static string Decrypt(string cipherText, string Password)
    {
      byte[] cipherBytes = Convert.FromBase64String(cipherText);
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      byte[] decryptedData = Crypto.Decrypt(cipherBytes, 
                pdb.GetBytes(32), pdb.GetBytes(16));
      return System.Text.Encoding.Unicode.GetString(decryptedData);
    }
    public static byte[] Decrypt(byte[] cipherData, string Password)
    {
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      return Crypto.Decrypt(cipherData, 
                pdb.GetBytes(32), pdb.GetBytes(16));
    }
    /// <summary>
    /// Mirror of the file Encrypt: the same password yields the same key and IV, so a file
    /// encrypted there decrypts here.
    /// </summary>
    public static void Decrypt(string fileIn, string fileOut, string Password)
    {

      FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
      FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

      PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

      Rijndael alg = Rijndael.Create();

      byte[] Key = pdb.GetBytes(32);
      byte[] IV = pdb.GetBytes(16);

      alg.Padding = PaddingMode.PKCS7;

      alg.Key = Key;
      alg.IV = IV;
      CryptoStream csOut = new CryptoStream(fsOut, alg.CreateDecryptor(), CryptoStreamMode.Write);

      int bufferLen = 4096;
      byte[] buffer = new byte[bufferLen];

      int bytesRead;
      try
      {
        do
        {
          bytesRead = fsIn.Read(buffer, 0, bufferLen);
          csOut.Write(buffer, 0, bytesRead);
        } while (bytesRead != 0);

        csOut.Close();
      }
      finally
      {
        fsOut.Close();
        fsIn.Close();
      }

    }

  }

  /// <summary>
  /// A quiz item with its type, area and correct answer; the answers given are kept in Attempts in
  /// the order they are added.
  /// </summary>
  public class Score
  {
    public string Type;
    public string Area;
    public string CorrectAnswer;
    public AttemptCollection Attempts = new AttemptCollection();

    public Score(string type, string area, string correctAnswer)
    {
      Type = type;
      Area = area;
      CorrectAnswer = correctAnswer;
    }
  }

  public class Attempt
  {
    public string Answer;
    public DateTime EnteredOn;

    /// <summary>
    /// Stamps the attempt with the local clock at construction; the other constructor takes a
    /// stored time instead.
    /// </summary>
    public Attempt(string answer)
    {
      Answer = answer;
      EnteredOn = System.DateTime.Now;
    }

    public Attempt(string answer, DateTime enteredOn)
    {
      Answer = answer;
      EnteredOn = enteredOn;
    }
  }

  public class AttemptCollection : CollectionBase
  {
    public Attempt this[int index]
    {
      get
      {
        return (Attempt)List[index];
      }
      set
      {
        List[index] = value;
      }
    }

    public int Add(Attempt value)
    {
      return List.Add(value);
    }

    public int IndexOf(Attempt value)
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, Attempt value)
    {
      List.Insert(index, value);
    }

    public void Remove(Attempt value)
    {
      List.Remove(value);
    }

  }

  /// <summary>
  /// ValueDisplayItem holds a key-value pair.  ie An ID and Name
  /// </summary>
  public class ValueDisplayItem
  {
    private string myValue;
    private string myDisplay;

    public ValueDisplayItem(string Value, string Display)
    {
      myValue = Value;
      myDisplay = Display;
    }

    public string Value
    {
      get { return myValue; }
    }

    public string Display
    {
      get { return myDisplay; }
    }

    /// <summary>
    /// Returns Value, not Display.
    /// </summary>
    public override string ToString()
    {
      return this.Value;
    }
  }


}
