/*
 * Reads a delimited log file made of three header lines followed by data rows. The constructor
 * parses the header: a row count from the first line, a runtime text from the second, and column
 * names from the third, which go to TraceList. getTrace rereads the file for one time column and
 * one signal column, either as plain values or as a masked bit turned into a 0/1 step curve.
 * processData streams each row through the csvProcessData event. Every read reopens the file and
 * skips the three header lines, and getTrace and processData stop at the header's row count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace P1_Plot.csvReader
{
    public class CSV_Reader
    {
        /// <summary>
        /// One instance is reused for every row: processData rewrites values in place and
        /// increments row, so a handler has to copy any values it wants to keep.
        /// </summary>
        public class csvProcessDataEvntArgs : EventArgs
        {
            public double[] values;
            public int row;
            public csvProcessDataEvntArgs(double[] values)
            {
                this.values = values;
                row = 0;
            }
        }
    
        /// <summary>
        /// Data row count from the header, clamped to 0..200000; getAnalogTrace lowers it when the
        /// file holds fewer rows.
        /// </summary>
        private int rows;
        private string runtime;
        private string FileName;

        private TraceList traces;
        public TraceList Traces { get { return traces; } }

        private char separator;
        public char Separator { get { return separator; } set { separator = value; } }


        public CSV_Reader(string FileName)
        {
            rows = 0;
            runtime = "";
            this.FileName = FileName;
            this.separator = ',';
            this.traces = new TraceList();

            readFileHeader();
        }


        /// <summary>
        /// On a missing file, or any failure inside the outer try such as a missing header line or
        /// a second-line field shorter than six characters, the reader resets to a single undefined
        /// trace with zero rows and returns false.
        /// </summary>
        private bool readFileHeader() 
        {
            if (!System.IO.File.Exists(FileName))
            {
                traces.Clear();
                traces.AddUndefined();
                runtime = "";
                rows = 0;
                return false;
            }

            bool bRes;
            using (System.IO.StreamReader file = System.IO.File.OpenText(FileName))
            {
                try
                {
                    string line;
                    string[] s;
                    string ss;
                    line = file.ReadLine();
                    s = line.Split(separator);
                    ss = s[0];
                    // The count is the first field past its first six characters, e.g.
                    // "xxxxxx1500" gives 1500. An unparsable count falls back to 200000, and the
                    // next line clamps the result to 0..200000, e.g. -5 gives 0.
                    try { rows = int.Parse(ss.Substring(6), CultureInfo.InvariantCulture); } 
                    catch { rows = 200000; }
                    // limit the maximum amount of data to 200000 samples
                    rows = Math.Min(Math.Max(0,rows), 200000);
                    line = file.ReadLine();
                    s = line.Split(separator);
                    ss = s[0];
                    runtime = ss.Substring(6);
                    line = file.ReadLine();
                    // The third line names the columns; TraceList.AddRange splits it with the same
                    // separator.
                    traces.AddRange(line, separator);
                    bRes = true;
                }
                catch
                {
                    traces.Clear();
                    traces.AddUndefined();
                    runtime = "";
                    rows = 0;
                    bRes = false;
                }
                return bRes;
            }
        }
        
        /// <summary>
        /// Reads up to rows data lines into arrays preallocated to rows. If the file ends early,
        /// rows drops to the number read and both arrays are cut to it, e.g. a header count of 1000
        /// with 800 data lines yields 800 points, and later reads also stop at 800.
        /// </summary>
        private bool getAnalogTrace(out double[] X, out double[] Y, int xcol, string xFormat, int ycol)
        {
            using (StreamReader file = File.OpenText(FileName))
            {
                string line;
                string[] s;

                X = new double[rows];
                Y = new double[rows];

                line = file.ReadLine();
                line = file.ReadLine();
                line = file.ReadLine();
                int i = 0;
                for (; i < rows && !file.EndOfStream ; i++)
                {
                    line = file.ReadLine();
                    s = line.Split(Separator);
                    X[i] = parseX(s[xcol], xFormat);
                    Y[i] = parseY(s[ycol]);
                }
                if (i < rows)
                {
                    rows = i;
                    X = (double[])resizeArray(X, rows);
                    Y = (double[])resizeArray(Y, rows);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a step curve from one masked column: the first sample, then a pair of points at
        /// the same x for each change, old level then new level, and finally the last row's x and
        /// level. E.g. levels 0, 0, 1 at x 0, 1, 2 give (0,0), (2,0), (2,1), (2,1).
        /// </summary>
        private bool getDigitalTrace(out double[] X, out double[] Y, int xcol, string xFormat, int ycol, int mask)
        {
            using (StreamReader file = File.OpenText(FileName))
            {
                string line;
                string[] s;

                X = new double[1];
                Y = new double[1];
                line = file.ReadLine();
                line = file.ReadLine();
                line = file.ReadLine();
                
                double x = 0, yOld = 0, y = 0;
                int i = 0;
                for (int n = 0; n < rows && !file.EndOfStream; n++)
                {
                    line = file.ReadLine();
                    s = line.Split(Separator);
                    x = parseX(s[xcol], xFormat);
                    y = parseY(s[ycol], mask);

                    if (i == 0)
                    {
                        X[i] = x;
                        Y[i++] = yOld = y;
                    }
                    else
                        if (y != yOld)
                        {
                            X = (double[])resizeArray(X, i + 2);
                            Y = (double[])resizeArray(Y, i + 2);

                            X[i] = x;
                            Y[i++] = yOld;

                            X[i] = x;
                            Y[i++] = yOld = y;
                        }
                }
                X = (double[])resizeArray(X, i + 1);
                Y = (double[])resizeArray(Y, i + 1);

                X[i] = x;
                Y[i++] = y;
            }
            return true;
        }

        /// <summary>
        /// After trimming, a format of at most two characters means a numeric column parsed with
        /// the invariant culture. A longer one is a DateTime pattern, and the result is that
        /// value's Ticks, in 100-nanosecond units. Any parse failure yields 0.
        /// </summary>
        private double parseX(string Value, string Format)
        {
            try
            {
                if (Format.Trim().Length <= 2)
                    return double.Parse(Value, CultureInfo.InvariantCulture);
                else
                {
                    DateTime dt = DateTime.ParseExact(Value, Format, null);
                    return dt.Ticks;
                }
            }
            catch 
            {
                return 0;
            }
        }

        private double parseY(string Value)
        {
            try
            {
                return double.Parse(Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Yields 1.0 when the integer ANDed with the mask is positive, e.g. value 6 with mask 4
        /// gives 1; text that is not an integer gives 0.
        /// </summary>
        private double parseY(string Value, int mask)
        {
            try
            {
                return ((int.Parse(Value, CultureInfo.InvariantCulture) & mask) > 0) ? 1.0 : 0.0;
            }
            catch
            {
                return 0;
            }

        }


        /// <summary>
        /// Creates an array with the same element type and copies the leading elements that fit;
        /// added slots keep their default of zero.
        /// </summary>
        static private Array resizeArray(Array oldArray, int newLength)
        {
            int oldLength = oldArray.Length;
            Type elementType = oldArray.GetType().GetElementType();
            Array newArray = Array.CreateInstance(elementType, newLength);
            int preserveLength = Math.Min(oldLength, newLength);
            Array.Copy(oldArray, newArray, preserveLength);
            return newArray;
        }

        /// <summary>
        /// X comes from the column TraceList reports as time, whose Signal holds its unit or date
        /// format. Returns false with one-element zero arrays when either column is undefined, the
        /// file is missing, or there are no rows.
        /// </summary>
        public bool getTrace(out double[] X, out double[] Y, string Reference)
        {
            TraceItem xItem = traces.getTimeItem();
            TraceItem yItem = traces[Reference];
            if (xItem.RefDes == "Undefined" || yItem.RefDes == "Undefined" || !System.IO.File.Exists(FileName) || rows <= 0)
            {
                X = new double[1];
                Y = new double[1];
                return false;
            }

            if (yItem.Digital)
                return getDigitalTrace(out X, out Y, xItem.col, xItem.Signal, yItem.col, yItem.mask);

            return getAnalogTrace(out X, out Y, xItem.col,  xItem.Signal, yItem.col);
        }

        /// <summary>
        /// Returns the time values of the first and last data lines; unlike the trace reads, it
        /// does not stop at the row count.
        /// </summary>
        public void getXaxisMinMax(out double min, out double max)
        {
            TraceItem tItem = traces.getTimeItem();

            using (StreamReader file = File.OpenText(FileName))
            {
                string line;
                string[] s;

                line = file.ReadLine();
                line = file.ReadLine();
                line = file.ReadLine();
                line = file.ReadLine();
                // Without data rows both are 0, as for a field that parseX cannot read.
                if (line == null)
                {
                    min = max = 0;
                    return;
                }
                
                s = line.Split(Separator);
                min = parseX(s[tItem.col], tItem.Signal);
                
                // Reads to the end of the file, keeping only the last line.
                while (!file.EndOfStream)
                    line = file.ReadLine();

                s = line.Split(Separator);
                max = parseX(s[tItem.col], tItem.Signal);
                
            }
        }

        /// <summary>
        /// A numeric time column shows its Signal text in brackets as the unit, e.g. "s" gives
        /// "[s]"; a date column gets no unit.
        /// </summary>
        public string getXaxisUnit()
        {
            if (isXaxisDateTime())
                return "";
            return "[" + traces.getTimeItem().Signal + "]";
        }

        /// <summary>
        /// Same over-two-characters rule that parseX uses to choose date parsing.
        /// </summary>
        public bool isXaxisDateTime()
        {
            return getXaxisTimeFormat().Length > 2;
        }

        public string getXaxisTimeFormat()
        {
            TraceItem tItem = traces.getTimeItem();
            return tItem.Signal.Trim();
        }

        public event EventHandler<csvProcessDataEvntArgs> csvProcessData;
        /// <summary>
        /// For each data row, fills values in the order of References and raises csvProcessData
        /// once. The entry named "Time" is read through parseX with its format; any other entry is
        /// read as a number, and one whose column index is -1 gets 0. Rows are numbered from 0.
        /// </summary>
        public void processData(string[] References)
        {
            TraceItem[] items = new TraceItem[References.Length];
            double[] values = new double[References.Length];
            int iTime = -1;
            csvProcessDataEvntArgs updateValuesEvent = new csvProcessDataEvntArgs(values);
            for (int i = 0; i < References.Length; i++)
            {
                items[i] = traces[References[i]];
                if (References[i] == "Time")
                    iTime = i;
            }
            using (StreamReader file = File.OpenText(FileName))
            {
                file.ReadLine();
                file.ReadLine();
                file.ReadLine();
                updateValuesEvent.row = 0;
                while (updateValuesEvent.row < rows && !file.EndOfStream)
                {
                    string line = file.ReadLine();
                    string[] s = line.Split(Separator);
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (i == iTime)
                            values[i] = parseX(s[items[i].col], items[i].Signal);
                        else
                        {
                            if (items[i].col != -1)
                                values[i] = parseY(s[items[i].col]);
                            else
                                values[i] = 0;
                        }
                            
                    }
                    if (csvProcessData != null)
                        csvProcessData(this, updateValuesEvent);
                    updateValuesEvent.row++;
                }
            }
        }
    }
}
