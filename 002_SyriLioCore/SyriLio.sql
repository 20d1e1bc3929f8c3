-- Schema and seed of SyriLio.db; DB runs it once, when it first makes the file.
CREATE TABLE Config (Name TEXT PRIMARY KEY, Value TEXT);
CREATE TABLE Formula (ID INTEGER PRIMARY KEY, Type TEXT, ShortName TEXT, LongName TEXT, Intervals TEXT);
CREATE TABLE Score (ID INTEGER PRIMARY KEY, Type TEXT, Area TEXT, CorrectAnswer TEXT);
CREATE TABLE Attempt (ID INTEGER PRIMARY KEY, ScoreID INTEGER REFERENCES Score (ID), Answer TEXT, EnteredOn TEXT);
CREATE TABLE Query (ID INTEGER PRIMARY KEY, Area TEXT, Name TEXT, Sql TEXT, XAxis TEXT, YAxis TEXT);

INSERT INTO Config (Name, Value) VALUES
  ('CHORDLEVEL', '0'),
  ('SCALELEVEL', '0'),
  ('GOES', '15'),
  ('RSSALLOW', 'False'),
  ('RSSURL', ''),
  ('SERIAL', ''),
  ('ROOTNOTE', 'C4'),
  ('NOTELENGTH', '500'),
  ('CHORDLENGTH', '1500'),
  ('DIRECTION', 'Above'),
  ('SEMITONES', '12'),
  ('SCALE', '');

-- In order of difficulty: the levels enable the first ones.
INSERT INTO Formula (Type, ShortName, LongName, Intervals) VALUES
  ('Chord', 'Maj', 'Major', 'U M3 P5'),
  ('Chord', 'min', 'Minor', 'U m3 P5'),
  ('Chord', 'dim', 'Diminished', 'U m3 d5'),
  ('Chord', 'aug', 'Augmented', 'U M3 m6'),
  ('Chord', '7', 'Dominant 7th', 'U M3 P5 m7'),
  ('Chord', 'Maj7', 'Major 7th', 'U M3 P5 M7'),
  ('Chord', 'm7', 'Minor 7th', 'U m3 P5 m7'),
  ('Chord', 'm7b5', 'Half Diminished', 'U m3 d5 m7'),
  ('Chord', 'dim7', 'Diminished 7th', 'U m3 d5 M6'),
  ('Chord', 'sus2', 'Suspended 2nd', 'U M2 P5'),
  ('Chord', 'sus4', 'Suspended 4th', 'U P4 P5'),
  ('Scale', 'Major', 'Major', 'U M2 M3 P4 P5 M6 M7 O'),
  ('Scale', 'NatMin', 'Natural Minor', 'U M2 m3 P4 P5 m6 m7 O'),
  ('Scale', 'HarmMin', 'Harmonic Minor', 'U M2 m3 P4 P5 m6 M7 O'),
  ('Scale', 'MelMin', 'Melodic Minor', 'U M2 m3 P4 P5 M6 M7 O'),
  ('Scale', 'Dorian', 'Dorian', 'U M2 m3 P4 P5 M6 m7 O'),
  ('Scale', 'Phrygian', 'Phrygian', 'U m2 m3 P4 P5 m6 m7 O'),
  ('Scale', 'Lydian', 'Lydian', 'U M2 M3 d5 P5 M6 M7 O'),
  ('Scale', 'Mixolydian', 'Mixolydian', 'U M2 M3 P4 P5 M6 m7 O'),
  ('Scale', 'Locrian', 'Locrian', 'U m2 m3 P4 d5 m6 m7 O'),
  ('Scale', 'MajPent', 'Major Pentatonic', 'U M2 M3 P5 M6 O'),
  ('Scale', 'MinPent', 'Minor Pentatonic', 'U m3 P4 P5 m7 O'),
  ('Scale', 'Blues', 'Blues', 'U m3 P4 d5 P5 m7 O');

-- Each counts the wrong attempts at every answer of its area; frmScore charts them, and the
-- chart file Chart/ID.xml names its axes.
INSERT INTO Query (ID, Area, Name, Sql, XAxis, YAxis) VALUES
  (1, 'Interval', 'Mistakes by Interval',
   'SELECT COUNT(*) FROM Attempt a JOIN Score s ON s.ID = a.ScoreID WHERE s.Area = ''Interval'' AND a.Answer <> s.CorrectAnswer GROUP BY s.CorrectAnswer ORDER BY s.CorrectAnswer',
   'Interval played', 'Wrong attempts'),
  (2, 'Chord', 'Mistakes by Chord',
   'SELECT COUNT(*) FROM Attempt a JOIN Score s ON s.ID = a.ScoreID WHERE s.Area = ''Chord'' AND a.Answer <> s.CorrectAnswer GROUP BY s.CorrectAnswer ORDER BY s.CorrectAnswer',
   'Chord played', 'Wrong attempts'),
  (3, 'Scale', 'Mistakes by Scale',
   'SELECT COUNT(*) FROM Attempt a JOIN Score s ON s.ID = a.ScoreID WHERE s.Area = ''Scale'' AND a.Answer <> s.CorrectAnswer GROUP BY s.CorrectAnswer ORDER BY s.CorrectAnswer',
   'Scale played', 'Wrong attempts');
