/*
 * Computes summary and per-interval statistics from a logged time series of battery voltage,
 * source and load currents, generator state, fuel level and battery data, read through a csvPlot's
 * reader, and shows them in a ListView or on a plot. Each public calc method starts a
 * BackgroundWorker. Its DoWork subscribes a row handler to the reader's csvProcessData event,
 * calls processData with the needed column names and unsubscribes again. The handler integrates
 * energies, hours, Ah and fuel row by row against the previous row kept in oldValues. The
 * completion handler then fills the ListView or loads a staircase trace and raises the matching
 * completed event. Both passes share oldValues, dListY and Fuel_Filter, so one pass has to finish
 * before the other starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using P1_Plot;
using P1_Plot.csvReader;
using System.Windows.Forms;


namespace HybridCSVReader
{
	/// <summary>
	/// Keeps the results of the last overall pass in fields; they are reset on the first row of
	/// each pass, so an instance can be run again without clearing.
	/// </summary>
	public class HybridStatistics
	{
        #region Types and Consts
        // Names of csv columns (for better readability)
        private const string BATTERY_VOLTAGE		= "Bat:Voltage";
        /// <summary>
        /// Each current is multiplied by BATTERY_VOLTAGE to give energy; the same voltage column is
        /// used for every source and for the load.
        /// </summary>
        private const string FMP_CURRENT			= "FMP:Current";
        private const string FPV_CURRENT			= "FPV:Current";
        private const string FPW_CURRENT			= "FPW:Current";
        private const string LOAD_CURRENT			= "Load:Current";
		
        /// <summary>
        /// Tank level fed to FuelFilter; the listview labels the amounts derived from it as litres.
        /// </summary>
        private const string GEN_FUEL				= "Gen:Fuel";
        /// <summary>
        /// Rows equal to 1.0 count as generator running, and a change from 2.0 to 1.0 counts as one
        /// turn-on.
        /// </summary>
        private const string HCC_GENSTATE			= "HCC:GenState";
        /// <summary>
        /// Each entry into or exit from value 2.0 passes the current Ah counter to updateBatLife as
        /// a possible turning point.
        /// </summary>
        private const string HCC_BATSTATE			= "HCC:BatState";

        /// <summary>
        /// Integrated into BatAhPos for steps with positive mean current and into BatAhNeg for
        /// steps with negative mean current.
        /// </summary>
        private const string BATTERY_CURRENT		= "Bat:Current";
        /// <summary>
        /// Readings are clamped to at most zero in updateBatLife and mapped by CF to a 0..1 level,
        /// with 0 Ah giving 1 and -Qmax giving 0.
        /// </summary>
        private const string BATTERY_AHCOUNTER		= "Bat:Ah";
        private const string BATTERY_TEMPERATURE	= "Bat:Temperature";

		/// <summary>
		/// Label is a format string whose {0} receives an entry of IntervalLabels; every entry
		/// lists Time first in Variables, so values[0] is the timestamp.
		/// </summary>
		private class StatFigElement
		{
			public string Label;
			public string[] Variables;
			public StatFigElement(string Label, string[] Variables)
			{
				this.Label = Label;
				this.Variables = Variables;
			}
		}

		/// <summary>
		/// Filter to calculate fuel consumption from filtered fuel depth samples
		/// </summary>
		private class FuelFilter
		{
			/// <summary>
			/// Length of filter
			/// </summary>
			private const int Length = 4;
            
            /// <summary>
            /// Fuel sample history
            /// </summary>
			private double[] X;

            /// <summary>
            /// Filter coefficients
            /// </summary>
			private double[] coefficients;

            /// <summary>
            /// Filtered output
            /// </summary>
            private double Y;
            
            /// <summary>
            /// Previous filtered output
            /// </summary>
            private double prevY;

            /// <summary>
            /// Total amount of fuel added
            /// </summary>
			private double added;

            /// <summary>
            /// Total amount of fuel lost
            /// </summary>
			private double loss;

            /// <summary>
            /// Amount of times fuel was added
            /// </summary>
			private int refill_count;

            /// <summary>
            /// Amount of times fuel was lost
            /// </summary>
			private int loss_count;

            /// <summary>
            /// First fuel sample
            /// </summary>
			private double start;
			
            /// <summary>
            /// Index to fuel sample history
            /// </summary>
			private int pointer;

            /// <summary>
            /// For the calculation of the zero value
            /// </summary>
            private double zero_fuel;

            /// <summary>
            /// Discard first sample
            /// </summary>
            private bool SecondSample;

            public FuelFilter()
			{
				// Ring buffer of the last four levels; pointer is the slot the next sample is
				// written to.
				X = new double[Length];				
				// Applied newest first, these taps give the least-squares slope over four samples:
				// levels 10, 12, 14, 16 yield Y = 0.3*16 + 0.1*14 - 0.1*12 - 0.3*10 = 2. A
				// constant level yields 0 because the taps sum to zero.
				coefficients = new double[]{0.3, 0.1, -0.1, -0.3};
			}

            /// <summary>
            /// Fills history with value
            /// </summary>
            /// <param name="value">Initial fuel level</param>
			public void init(double value)
			{
                // Filling every slot with the first level keeps the first slopes near zero,
                // instead of reading a jump from 0 to that level as a refill.
                for (int i = 0; i < Length; )
                    X[i++] = value;
					
				pointer = 0;

				// Totals and slopes are reset; start is not, because the next Sample sets it from
				// the first two readings.
				added = loss = prevY = Y = 0.0;
                loss_count = refill_count = 0;                

                zero_fuel = 0.0;

                // Makes the first Sample after init compute start.
                SecondSample = true;
			}

            /// <summary>
            /// Adds a sample to the filter and does calculations
            /// </summary>
            public double Sample
            {
                // Each assignment adds one reading and updates the totals; readings must arrive in
                // time order, one per row.
                set
                {
                    X[pointer] = value;

                    if (SecondSample)
                    {
                        // Right after init pointer is 0, so pointer-1 wraps to slot 3, which still
                        // holds the init value; start is the mean of that and the first sample,
                        // e.g. 100 and 98 give 99.
                        start = 0.5 * (value + X[(pointer - 1 + Length) % Length]);
                        SecondSample = false;
                    }

                    // prevY keeps the last slope so the threshold tests below need two samples in
                    // a row past the threshold, and a single noisy reading does not register.
                    prevY = Y;
                    
                    Y = 0.0;
                    // The index walks backwards from the newest sample; adding Length first keeps
                    // it non-negative, since % on a negative int stays negative in C#.
                    for (int i = 0; i < Length; i++)
                        Y += coefficients[i] * X[(pointer - i + Length) % Length];


                    // While the slope stays above 1 per sample, the step between the samples two
                    // and three places back is added. The window moves one slot per call, so each
                    // step is added once: levels 50, 60, 70, 80 add 10 per call while the test
                    // holds.
                    if (Y > 1.0 && prevY > 1.0)
                    {
                        // ptr can reach -2 here and -3 after the decrement, so it is wrapped
                        // before each read.
                        int ptr = pointer-2;
                        if (ptr < 0) ptr += Length;
                        added += X[ptr--];
                        if (ptr < 0) ptr += Length;
                        added -= X[ptr];
                    }

                    // Mirror of the refill case: while the slope stays below -1, the drop between
                    // the same two samples is added to loss as a positive amount.
                    if (Y < -1.0 && prevY < -1.0)
                    {
                        int ptr = pointer-2;
                        if (ptr < 0) ptr += Length;
                        loss -= X[ptr--];
                        if (ptr < 0) ptr += Length;
                        loss += X[ptr];
                    }

					// One refill event is counted when the slope falls back under 1 after being
					// above it; one loss event when it climbs back over -1.
					if (Y < 1.0 && prevY > 1.0)
						refill_count++;

					if (Y > -1.0 && prevY < -1.0)
						loss_count++;
                                       
                    // Advancing last makes pointer-1 the newest sample for EndLevel and for the
                    // next call.
                    pointer++;
                    pointer %= Length;
                }
            }

            public int RefillCount
            {
                get
                {
                    return refill_count;
                }
            }

            public int LossCount
            {
                get
                {
                    return loss_count;
                }
            }

			public double FuelAdded
			{
				get
				{
					return added;
				}
			}

			public double FuelLoss
			{
				get
				{
					return loss;
				}
			}

            /// <summary>
            /// Mean of the init level and the first reading, set by the first Sample.
            /// </summary>
            public double StartLevel
            {
                get
                {
                    return start;
                }
            }

            /// <summary>
            /// Mean of the two newest readings, which damps single-sample noise; before any Sample
            /// it returns the init value.
            /// </summary>
            public double EndLevel
            {
                get
                {
                    return 0.5*(X[(pointer-1+Length)%Length] + X[(pointer - 2 + Length) % Length]);
                }
            }

            /// <summary>
            /// Level drop over the run, corrected by refills and losses, minus the part zeroed by
            /// clearConsumedFuel. Example: start 100, end 60, added 50, loss 5 give 85.
            /// </summary>
            public double ConsumedFuel
            {
                get
                {
                    return start - EndLevel + added - loss - zero_fuel;
                }
            }

            /// <summary>
            /// Stores the current total so ConsumedFuel reads 0 right after this call and then
            /// grows only by what is used afterwards; the interval pass calls it at each interval
            /// boundary.
            /// </summary>
            public void clearConsumedFuel()
            {
                zero_fuel = start - EndLevel + added - loss;
            }
		}

        #endregion

        /// <summary>
        /// Max capacity of battery (for life calculations)
        /// </summary>
        private const double Qmax = 1000.0;

        /// <summary>
        /// Life model parameter for efficiency
        /// </summary>
        private const double F = 0.2;
        
        /// <summary>
        /// Life model parameter for slope
        /// </summary>
        private const double M = -2273;

        /// <summary>
        /// Life model parameter for offset
        /// </summary>
        private const double B = 2500;

        /// <summary>
        /// Occurs when calculations for overal statistics have completed
        /// </summary>
        public event EventHandler calcOverallStatsCompleted;

        /// <summary>
        /// Occurs when calculations for interval statistic have completed
        /// </summary>
        public event EventHandler calcIntervalStatsCompleted;

        /// <summary>
        /// Options for interval statistics
        /// </summary>
        public enum StatisticFigures
        {
            /// <summary>
            /// Order must match StatFigElements, which is indexed by (int)StatisticFigure. The
            /// first two entries read the same FMP columns and differ only in which generator state
            /// the row handler accepts.
            /// </summary>
            FMP_Grid_Energy, FMP_Gen_Energy, FPV_Energy, FPW_Energy, Load_Energy, Fuel_Consumption, Gen_Hours, Bat_Temp
        };
        
        /// <summary>
        /// Options for intervals
        /// </summary>
        public enum StatisticIntervals
        {
            /// <summary>
            /// Order must match IntervalLabels, which is indexed by (int)StatisticInterval.
            /// </summary>
            Daily, Weekly, Monthly
        };
		
        /// <summary>
        /// Describes the statistics to calculate and plot
        /// </summary>
		private StatFigElement[] StatFigElements =
		{
			new StatFigElement
			(
				"Energy [kWh/{0}]", new string[]
				{
				"Time",
				BATTERY_VOLTAGE,
				FMP_CURRENT,
				HCC_GENSTATE
				}
			),

			new StatFigElement
			(
				"Energy [kWh/{0}]", new string[]
				{
				"Time",
				BATTERY_VOLTAGE,
				FMP_CURRENT,
				HCC_GENSTATE
				}
			),

			new StatFigElement 
			(
				"Energy [kWh/{0}]", new string[]
				{
				"Time",
				BATTERY_VOLTAGE,
				FPV_CURRENT
				}
			),
			
			new StatFigElement
			(
				"Energy [kWh/{0}]", new string[]
				{
				"Time",
				BATTERY_VOLTAGE,
				FPW_CURRENT
				}
			),

			new StatFigElement
			(
				"Energy [kWh/{0}]", new string[]
				{
				"Time",
				BATTERY_VOLTAGE,
				LOAD_CURRENT
				}
			),
			
			new StatFigElement
			(
				"Gen Fuel [Litres/{0}]", new string[]
				{
				"Time",
				GEN_FUEL,
				}
			),
			
			new StatFigElement
			(
				"Gen Op Hours [h/{0}]", new string[]
				{
				"Time",
				HCC_GENSTATE
				}
			),

            new StatFigElement
            (
                "Bat Temp [°C]", new string[]
				{
				"Time",
				BATTERY_TEMPERATURE
				}
            )
		};

        /// <summary>
        /// labels for the intervals
        /// </summary>
		private String[] IntervalLabels =
		{
			"Day",
			"Week",
			"Month"
		};
		
	    /// <summary>
	    /// DateTime ticks per hour (3.6e10 at 100 ns per tick); the Time column is handled in ticks
	    /// throughout.
	    /// </summary>
	    private double ticks_1h = new TimeSpan(1, 0, 0).Ticks;
        /// <summary>
        /// Previous row, indexed like the current one; each handler copies the row into it last, so
        /// during a call it holds the row before.
        /// </summary>
        private double[] oldValues;         // For numeric integration

        /// <summary>
        /// Interval pass: start tick of each interval, parallel to dListY.
        /// </summary>
        private List<double> dListX;
        /// <summary>
        /// The interval pass stores one value per interval here, while the overall pass uses it as
        /// the stack of pending Ah turning points in updateBatLife.
        /// </summary>
        private List<double> dListY;

        /// <summary>
        /// Number of temperature samples already averaged into the current interval's value.
        /// </summary>
        private int count;
		/// <summary>
		/// The overall pass calls init on its first row, and the interval pass does too when
		/// StatisticFigure is Fuel_Consumption, which replaces the state the overall listview read
		/// from.
		/// </summary>
		private FuelFilter Fuel_Filter;

        private csvPlot csvPlot;           // For number crunching
        private ListView listView;          // To write overall results to
        private PlotControl pcStatistic;    // For plotting interval statistics

        /// <summary>
        /// Selects the StatFigElements entry and the row rule of the interval pass; set it before
        /// calling calcIntervalStatistic.
        /// </summary>
        public StatisticFigures StatisticFigure = StatisticFigures.FPV_Energy;
        /// <summary>
        /// Selects the boundary test in newInterval, the rounding in roundToInterval and the
        /// interval name in the axis label.
        /// </summary>
        public StatisticIntervals StatisticInterval = StatisticIntervals.Monthly;
		
        /// <summary>
        /// Ticks of the first row; TimeMax holds the last row's ticks and TimeSpan their difference
        /// in hours.
        /// </summary>
        private double TimeMin;
        private double TimeMax;
        private double TimeSpan;
        /// <summary>
        /// Energies in kWh, summed over row steps.
        /// </summary>
        private double FMPGridEnergy_abs;
        private double FMPGenEnergy_abs;
        private double FPVEnergy_abs;
        private double FPWEnergy_abs;
        private double TotalEnergy_abs;
        /// <summary>
        /// Shares of TotalEnergy_abs in percent.
        /// </summary>
        private double FMPGridEnergy_rel;
        private double FMPGenEnergy_rel;
        private double FPVEnergy_rel;
        private double FPWEnergy_rel;

        private double LoadEnergy;
        /// <summary>
        /// Average load power in kW: LoadEnergy divided by the logged hours.
        /// </summary>
        private double LoadAvg;

        private double GenOpHours;
        private int GenTurnOnCount;

        private int BatCycleCount;
        /// <summary>
        /// Holds the running mean of the raw Ah counter during the pass and is turned into percent
        /// of Qmax at the end.
        /// </summary>
        private double BatAvgDoD;
        /// <summary>
        /// Sum of 100/CF over counted cycles, so a cycle with CF = 2000 adds 0.05 %.
        /// </summary>
        private double BatRelativeLife;
        private double BatAvgTemp;
        /// <summary>
        /// Ah from steps with positive and with negative mean current, both stored as positive
        /// amounts; their ratio is shown as battery efficiency.
        /// </summary>
        private double BatAhPos;
        private double BatAhNeg;

        /// <summary>
        /// Only available after 'calcOverallStatistic' has finished
        /// </summary>
        public float RenewableEnergy_rel;

        /// <summary>
        /// Only available after 'calcOverallStatistic' has finished
        /// </summary>
        public float GenOpHours_rel;

        /// <summary>
        /// Initializes a new instance of HybridStatistics
        /// </summary>
        /// <param name="csvPlot">instace of csvPlot, used for number crunching</param>
        /// <param name="listView">used to write overall statistics</param>
        /// <param name="pcStatistic">used to plot interval statistics</param>
        public HybridStatistics(csvPlot csvPlot, ListView listView, PlotControl pcStatistic)
        {
            this.csvPlot = csvPlot;
            this.listView = listView;
            this.pcStatistic = pcStatistic;

            // Created once here; the row handlers clear them on row 0 of each pass.
            dListX = new List<double>();
            dListY = new List<double>();

            Fuel_Filter = new FuelFilter();
        }

        /// <summary>
        /// Starts calculation of overall statistics
        /// </summary>
        public void calcOverallStatistic()
        {
            // Each call builds a new worker, so a second call before calcOverallStatsCompleted
            // fires would run two passes at once over the same fields.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bwOS_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwOS_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }
        
        /// <summary>
        /// Starts calculation of interval statistics
        /// </summary>
        public void calcIntervalStatistic()
        {
            // Completion is signalled by calcIntervalStatsCompleted, raised from
            // bwIS_RunWorkerCompleted.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bwIS_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwIS_RunWorkerCompleted);
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Do number crunching for overall statistic in the background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwOS_DoWork(object sender, DoWorkEventArgs e)
        {
            ///////////////////
            /// Init
            string[] csvColumns =
				{
					"Time",
					BATTERY_VOLTAGE,
					FMP_CURRENT, FPV_CURRENT,
					LOAD_CURRENT,
                    GEN_FUEL, HCC_GENSTATE, HCC_BATSTATE,
                    BATTERY_AHCOUNTER, BATTERY_TEMPERATURE, BATTERY_CURRENT,
                    FPW_CURRENT
				};

            // Must match csvColumns.Length, because each row is copied into it with CopyTo, which
            // throws if the row is longer.
            oldValues = new double[csvColumns.Length];
            
            /////////////////////
            /// Number crunching
            csvPlot.Reader.csvProcessData += new EventHandler<CSV_Reader.csvProcessDataEvntArgs>(csvReader_csvProcessData);
            // processData is expected to raise csvProcessData synchronously for every row. The
            // handler is removed afterwards, also when the read fails, so that later runs do not
            // process rows twice.
            try
            {
                // Runs on the worker thread; an exception thrown here ends the pass and reaches
                // bwOS_RunWorkerCompleted as e.Error.
                csvPlot.Reader.processData(csvColumns);
            }
            finally
            {
                csvPlot.Reader.csvProcessData -= new EventHandler<CSV_Reader.csvProcessDataEvntArgs>(csvReader_csvProcessData);
            }

            ////////////////
            /// Statistics
            TimeMax = oldValues[0];
            // After the last row oldValues holds that row, so its time is the end of the log;
            // dividing by ticks_1h gives hours, e.g. 7 days give 168.
            TimeSpan = (TimeMax - TimeMin) / ticks_1h;
            
            // Only the sources count toward the total; the load is shown separately. If all
            // sources are zero, the divisions below give NaN in double arithmetic.
            TotalEnergy_abs = FMPGridEnergy_abs + FMPGenEnergy_abs + FPVEnergy_abs + FPWEnergy_abs;

            
            FMPGridEnergy_rel = 100.0 * FMPGridEnergy_abs / TotalEnergy_abs;
            FMPGenEnergy_rel = 100.0 * FMPGenEnergy_abs / TotalEnergy_abs;
            FPVEnergy_rel = 100.0 * FPVEnergy_abs / TotalEnergy_abs;
            FPWEnergy_rel = 100.0 * FPWEnergy_abs / TotalEnergy_abs;
            // Solar and wind together, e.g. 300 kWh and 100 kWh of an 800 kWh total give 50 %.
            RenewableEnergy_rel = (float)(100.0 * (FPVEnergy_abs + FPWEnergy_abs) / TotalEnergy_abs);

            // kWh divided by hours gives average kW: 240 kWh over 168 h is about 1.43 kW.
            LoadAvg = LoadEnergy / (TimeMax - TimeMin) * ticks_1h;

            // Turns the running mean of the Ah counter into percent of Qmax with the sign flipped:
            // a mean of -250 Ah gives 25 %.
            BatAvgDoD = -100.0 * BatAvgDoD / Qmax;

            GenOpHours_rel = (float)(100.0 * GenOpHours / TimeSpan);
        }

        /// <summary>
        /// Put overall statistics in listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwOS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised through the synchronization context captured by
            // RunWorkerAsync, so when the pass is started from the UI thread the ListView is
            // touched on that thread here.
            listView.Items.Clear();
            listView.Groups.Clear();

            // A failed run lists its error in place of the figures; the shares then read NaN.
            if (e.Error != null)
            {
                RenewableEnergy_rel = GenOpHours_rel = float.NaN;
                listView.Items.Add(e.Error.Message);
                if (calcOverallStatsCompleted != null)
                    calcOverallStatsCompleted(this, EventArgs.Empty);
                return;
            }

            // Each group is registered by key before its items, and items join it through
            // Groups[key].
            listView.Groups.Add("Time", "Log Time");

            ListViewItem lvItem;
            lvItem = listView.Items.Add("Log Start Time");
            // Time values are DateTime ticks, so they convert straight back to dates.
            lvItem.SubItems.Add(new DateTime((long)TimeMin).ToString("dd.MM.yyyy"));
			lvItem.SubItems.Add(new DateTime((long)TimeMin).ToString("HH:mm"));
			lvItem.Group = listView.Groups["Time"];

			lvItem = listView.Items.Add("Log Stop Time");
			lvItem.SubItems.Add(new DateTime((long)TimeMax).ToString("dd.MM.yyyy"));
			lvItem.SubItems.Add(new DateTime((long)TimeMax).ToString("HH:mm"));
			lvItem.Group = listView.Groups["Time"];

			lvItem = listView.Items.Add("Time Span");
			lvItem.SubItems.Add(TimeSpan.ToString("0.0"));
			lvItem.SubItems.Add("h");
			lvItem.Group = listView.Groups["Time"];
			
			
            listView.Groups.Add("Generation", "Power Generation");

            lvItem = listView.Items.Add("Grid Energy (FMP)");
			lvItem.SubItems.Add(FMPGridEnergy_abs.ToString("0"));
			lvItem.SubItems.Add("kWh");
			lvItem.SubItems.Add(FMPGridEnergy_rel.ToString("0") + " %");
            lvItem.Group = listView.Groups["Generation"];

			lvItem = listView.Items.Add("Generator Energy (FMP)");
			lvItem.SubItems.Add(FMPGenEnergy_abs.ToString("0"));
			lvItem.SubItems.Add("kWh");
			lvItem.SubItems.Add(FMPGenEnergy_rel.ToString("0") + " %");
			lvItem.Group = listView.Groups["Generation"];

			lvItem = listView.Items.Add("Solar Energy (FPV)");
			lvItem.SubItems.Add(FPVEnergy_abs.ToString("0"));
			lvItem.SubItems.Add("kWh");
			lvItem.SubItems.Add(FPVEnergy_rel.ToString("0") + " %");
			lvItem.Group = listView.Groups["Generation"];

            lvItem = listView.Items.Add("Wind Energy (FPW)");
            lvItem.SubItems.Add(FPWEnergy_abs.ToString("0"));
            lvItem.SubItems.Add("kWh");
            lvItem.SubItems.Add(FPWEnergy_rel.ToString("0") + " %");
            lvItem.Group = listView.Groups["Generation"];
									
			lvItem = listView.Items.Add("Total Energy");
			lvItem.SubItems.Add(TotalEnergy_abs.ToString("0"));
			lvItem.SubItems.Add("kWh");
			lvItem.Group = listView.Groups["Generation"];


            listView.Groups.Add("Load", "Load");
									
			lvItem = listView.Items.Add("Load Energy Consumption");
			lvItem.SubItems.Add(LoadEnergy.ToString("0"));
			lvItem.SubItems.Add("kWh");
			lvItem.Group = listView.Groups["Load"];
									
			lvItem = listView.Items.Add("Average Load");
			lvItem.SubItems.Add(LoadAvg.ToString("0.0"));
			lvItem.SubItems.Add("kW");
			lvItem.Group = listView.Groups["Load"];

            listView.Groups.Add("Gen", "Generator");

			lvItem = listView.Items.Add("Generator Turn-On Count");
			lvItem.SubItems.Add(GenTurnOnCount.ToString("0"));
			lvItem.Group = listView.Groups["Gen"];
									
			lvItem = listView.Items.Add("Generator Operating Time");
			lvItem.SubItems.Add(GenOpHours.ToString("0.0"));
			lvItem.SubItems.Add("h");
			// Same ratio as GenOpHours_rel, computed here in double.
			lvItem.SubItems.Add(((100.0 * GenOpHours) / TimeSpan).ToString("0") + " %");
			lvItem.Group = listView.Groups["Gen"];
									
			lvItem = listView.Items.Add("Total Fuel Consumption");
			// Reads the state Fuel_Filter held at the end of the overall pass, as long as no fuel
			// interval pass has run since.
			lvItem.SubItems.Add(Fuel_Filter.ConsumedFuel.ToString("0"));
			lvItem.SubItems.Add("Litres");
			lvItem.Group = listView.Groups["Gen"];
									
			lvItem = listView.Items.Add("Average Fuel Consumption");
			// Litres per generator hour; zero GenOpHours shows as infinity or NaN.
			lvItem.SubItems.Add((Fuel_Filter.ConsumedFuel / GenOpHours).ToString("0.0"));
			lvItem.SubItems.Add("Litres/h");
			lvItem.Group = listView.Groups["Gen"];

            lvItem = listView.Items.Add("Fuel Consumption / kWh");
            // Litres per kWh of FMP energy attributed to the generator.
            lvItem.SubItems.Add((Fuel_Filter.ConsumedFuel / FMPGenEnergy_abs).ToString("0.0"));
            lvItem.SubItems.Add("Litres/kWh");
            lvItem.Group = listView.Groups["Gen"];
									
			lvItem = listView.Items.Add("Fuel Tank Refill Count");
			lvItem.SubItems.Add(Fuel_Filter.RefillCount.ToString("0"));
			lvItem.Group = listView.Groups["Gen"];
									
			lvItem = listView.Items.Add("Fuel Loss");
			lvItem.SubItems.Add(Fuel_Filter.FuelLoss.ToString("0"));
			lvItem.SubItems.Add("Litres");
			lvItem.Group = listView.Groups["Gen"];

			listView.Groups.Add("Bat", "Battery");
									
			lvItem = listView.Items.Add("Battery Cycle Count");
			lvItem.SubItems.Add(BatCycleCount.ToString());
			lvItem.Group = listView.Groups["Bat"];
									
			lvItem = listView.Items.Add("Battery Avg DoD");
			lvItem.SubItems.Add(BatAvgDoD.ToString("0.0"));
			lvItem.SubItems.Add("%");
			lvItem.Group = listView.Groups["Bat"];

			lvItem = listView.Items.Add("Battery Efficiency");
			// Ah from negative-current steps over Ah from positive-current steps, e.g. 900 and
			// 1000 give 90 %.
			lvItem.SubItems.Add((100.0 * BatAhNeg / BatAhPos).ToString("0"));
			lvItem.SubItems.Add("%");
			lvItem.Group = listView.Groups["Bat"];

			lvItem = listView.Items.Add("Battery Life Used");
			// Percent of rated cycles used, summed per counted cycle in updateBatLife.
			lvItem.SubItems.Add(BatRelativeLife.ToString("0.0"));
			lvItem.SubItems.Add("%");
			lvItem.Group = listView.Groups["Bat"];

			lvItem = listView.Items.Add("Battery Avg Temperature");
			lvItem.SubItems.Add(BatAvgTemp.ToString("0.0"));
			lvItem.SubItems.Add("°C");
			lvItem.Group = listView.Groups["Bat"];

            // Raised after the list is filled, so handlers can read RenewableEnergy_rel and
            // GenOpHours_rel.
            if (calcOverallStatsCompleted != null)
				calcOverallStatsCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Processes overall statistics.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void csvReader_csvProcessData(object sender, CSV_Reader.csvProcessDataEvntArgs e)
        {
            // Column order follows csvColumns: 0 Time, 1 voltage, 2 FMP, 3 FPV, 4 load, 5 fuel, 6
            // gen state, 7 bat state, 8 Ah, 9 temp, 10 bat current, 11 FPW.
            double HoursPerTick = 1.0 / ticks_1h;


            // Row 0 only seeds state, because there is no previous row to integrate against.
            if (e.row == 0)
            {
                TimeMin = e.values[0];
                
                FMPGridEnergy_abs = 0.0;
                FMPGenEnergy_abs = 0.0;
                FPVEnergy_abs = 0.0;
                FPWEnergy_abs = 0.0;
                LoadEnergy = 0.0;
				LoadAvg = 0.0;
				
				GenTurnOnCount = 0;
                GenOpHours = 0.0;
                Fuel_Filter.init(e.values[5]);
				
				BatCycleCount = 0;
                // Seeds the running means with the first reading; later rows weight them by e.row,
                // which takes rows to be numbered 0, 1, 2 without gaps.
                BatAvgDoD = e.values[8];
                BatAhPos = 0.0;
                BatAhNeg = 0.0;
                BatRelativeLife = 0.0;
                BatAvgTemp = e.values[9];

                // Empties the turning-point stack and enters the first Ah reading as its first
                // point.
                dListY.Clear();
                updateBatLife(e.values[8]);
            }
            else
            {
                // Trapezoid step in kWh: 0.25 = 0.5 * 0.5 averages both the voltage ends and the
                // current ends, and 1/1000 turns W into kW. One hour at 48 V and 10 A on both ends
                // gives 0.25/1000 * 1 * 96 * 20 = 0.48 kWh once multiplied by the current sum.
                double timeFactor = 0.25 / 1000.0 * HoursPerTick * (e.values[0] - oldValues[0]) * (e.values[1] + oldValues[1]);

                // A step counts as generator energy if either end has state 1.0, so start-up and
                // shut-down steps go to the generator.
                if (e.values[6] == 1.0 || oldValues[6] == 1.0)
                    FMPGenEnergy_abs += timeFactor * (e.values[2] + oldValues[2]);
                else
                    FMPGridEnergy_abs += timeFactor * (e.values[2] + oldValues[2]);

                FPVEnergy_abs += timeFactor * (e.values[3] + oldValues[3]);
                FPWEnergy_abs += timeFactor * (e.values[11] + oldValues[11]);

                LoadEnergy += timeFactor * (e.values[4] + oldValues[4]);
				
                // One filter sample per row keeps its refill and loss detection in step with the
                // log.
                Fuel_Filter.Sample = e.values[5];
                
                // Only a direct change from state 2.0 to 1.0 counts as a turn-on.
                if (e.values[6] == 1.0 && oldValues[6] == 2.0)
                    GenTurnOnCount++;

                // Hours count only when both ends are 1.0, unlike the energy split above, which
                // also takes steps with one end at 1.0.
                if (e.values[6] == 1.0 && oldValues[6] == 1.0)
                    GenOpHours += HoursPerTick * (e.values[0] - oldValues[0]);

                // Each change into or out of battery state 2.0 feeds the Ah counter as a candidate
                // turning point.
                if ((e.values[7] == 2.0 && oldValues[7] != 2.0) || (e.values[7] != 2.0 && oldValues[7] == 2.0))
                    updateBatLife(e.values[8]);

                // Ah step by trapezoid: 0.5 * hours * (I + I_prev); 0.5 h at 20 A and 30 A gives
                // 12.5 Ah.
                double AhFactor = 0.5 * HoursPerTick * (e.values[0] - oldValues[0]) * (e.values[10] + oldValues[10]);
                // A zero step goes to the else branch and leaves BatAhNeg unchanged.
                if (AhFactor > 0)
                    BatAhPos += AhFactor;
                else
                    BatAhNeg -= AhFactor;
					
                // Incremental mean: row n weights the mean so far by n and the new reading by 1,
                // e.g. mean 10 after rows 0 and 1 and a reading of 16 on row 2 give (2*10 + 16)/3
                // = 12.
                BatAvgDoD = ((e.row * BatAvgDoD) + e.values[8])/(e.row + 1);
                BatAvgTemp = ((e.row * BatAvgTemp) + e.values[9])/(e.row + 1);
            }

            // Copied last so the next row sees this one as previous; e.values must not be longer
            // than oldValues.
            e.values.CopyTo(oldValues, 0);            
        }

        /// <summary>
        /// Counts battery cycles from the turning points of the Ah counter and updates the used life
        /// </summary>
        /// <param name="AhCounter"></param>
        private void updateBatLife(double AhCounter)
        {
            // Positive readings count as 0.
            AhCounter = Math.Min(AhCounter, 0);

            // A reading within 20 Ah of the last stored point cancels that point and is not added
            // itself: stack [0, -300] and reading -290 leave [0]. Otherwise the reading is pushed
            // as a new turning point.
            if (dListY.Count > 0)
            {
                if ((Math.Abs(dListY[dListY.Count-1] - AhCounter) < 20))
                    dListY.RemoveAt(dListY.Count-1);
                else
                    dListY.Add(AhCounter);
            }
            else
                dListY.Add(AhCounter);
			

			// With three points, the second swing is counted as a cycle when it is at least 10 Ah
			// smaller than the first, and its two points are dropped: [0, -300, -100] counts 200
			// Ah about -200 and leaves [0]. Otherwise the first swing is counted: [0, -100, -400]
			// counts 100 Ah about -50 and leaves [-400].
			if (dListY.Count == 3)
			{
				double amp;
				double mean;
				if (Math.Abs(dListY[1] - dListY[0]) - 10 >= Math.Abs(dListY[2] - dListY[1]))
				{
					amp = Math.Abs(dListY[2] - dListY[1]);
					mean = 0.5 * (dListY[2] + dListY[1]);
					dListY.RemoveAt(2);
					dListY.RemoveAt(1);
				}
				else
				{
					amp = Math.Abs(dListY[1] - dListY[0]);
					mean = 0.5 * (dListY[1] + dListY[0]);
					dListY.RemoveAt(0);
					dListY.RemoveAt(0);
				}
				
                // Each counted cycle adds its share of the cycles CF allows, e.g. CF of 2045 adds
                // about 0.049 %.
                BatRelativeLife += 100.0/CF(mean, amp);
                BatCycleCount++;
            }
		}

        /// <summary>
        /// Calculates the maximum cycle count
        /// </summary>
        /// <param name="amp">Amplitude parameter for CF</param>
        /// <returns>max cycle vount</returns>
        private double CFH(double amp)
        {
            // Linear in the normalized depth: 2500 at depth 0 and 2500 - 2273 = 227 at depth 1;
            // depth 0.2 gives about 2045.
            return M * amp + B;
        }

        /// <summary>
        /// Calculates the maximum cycle count for efficiency at 50%
        /// </summary>
        /// <param name="amp">Amplitude parameter for CF</param>
        /// <returns>max cycle vount</returns>
        private double CFL(double amp)
        {
            // Scales the distance above CFH(1) by F: depth 0.2 gives 0.2 * (2045.4 - 227) + 227,
            // about 591.
            return F * (CFH(amp) - CFH(1)) + CFH(1);
        }

        /// <summary>
        /// Calculates the cycle effect factor
        /// </summary>
        /// <param name="mean">mean charge level of the cycle</param>
        /// <param name="amp">amplitude of the cycle (aka cycle depth)</param>
        /// <returns>cycle effect factor</returns>
        private double CF(double mean, double amp)
        {
            // amp becomes a fraction of Qmax and mean a level where 0 Ah is 1 and -Qmax is 0.
            amp /= Qmax;
            mean = (Qmax + mean) / Qmax;
            // Moves from CFH toward CFL by how far the cycle's top, mean + amp/2, lies below 1,
            // relative to 1 - amp. A 200 Ah cycle about -100 Ah tops out at 1 and gets CFH, about
            // 2045; about -300 Ah it is (1 - 0.1 - 0.7)/0.8 = 0.25 of the way toward CFL, about
            // 1682.
            return CFH(amp) - ((1 - 0.5 * amp - mean) / (1 - amp)) * (CFH(amp) - CFL(amp));
        }




        /// <summary>
        /// Do number crunching in the background for interval statistics
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwIS_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sized to this figure's column list so the row copy fits; values[1] is voltage, fuel
            // level, generator state or temperature depending on the figure.
            oldValues = new double[StatFigElements[(int)StatisticFigure].Variables.Length];

            csvPlot.Reader.csvProcessData += new EventHandler<CSV_Reader.csvProcessDataEvntArgs>(csvReader_csvProcessIntervalData);
            try
            {
                // Leaves its result in dListX and dListY for the completion handler.
                csvPlot.Reader.processData(StatFigElements[(int)StatisticFigure].Variables);
            }
            finally
            {
                csvPlot.Reader.csvProcessData -= new EventHandler<CSV_Reader.csvProcessDataEvntArgs>(csvReader_csvProcessIntervalData);
            }
        }

        private void bwIS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The previous trace is removed first, so a failed pass leaves the chart empty.
            pcStatistic.Traces.removeAll();

            // A failed run plots nothing rather than a partial series.
            if (e.Error != null)
            {
                pcStatistic.Refresh();
                if (calcIntervalStatsCompleted != null)
                    calcIntervalStatsCompleted(this, EventArgs.Empty);
                return;
            }

            // A staircase trace draws each interval value as a flat segment starting at its
            // interval start tick.
            int i = pcStatistic.Traces.add(LineTypes.StairCase, System.Drawing.Color.Blue, 2);

            // X values are ticks from roundToInterval, shown as dates.
            pcStatistic.AxisX.Active.DateTimeScale = true;
            pcStatistic.Traces[i].loadPoints(dListX.ToArray(), dListY.ToArray());
            
            pcStatistic.scaleXY(true, true);

            pcStatistic.AxisX.Active.AxisTitleText = getIntervalStatisticLabelX();
            pcStatistic.AxisY.Active.AxisTitleText = getIntervalStatisticLabelY();

            pcStatistic.Refresh();
            
            if (calcIntervalStatsCompleted != null)
				calcIntervalStatsCompleted(this, EventArgs.Empty);
        }
        
        private string getIntervalStatisticLabelX()
        {
            return "Time";
        }

        private string getIntervalStatisticLabelY()
        {
            // FPV_Energy with Monthly gives "Energy [kWh/Month]"; the temperature label has no {0}
            // and stays unchanged.
            return string.Format(StatFigElements[(int)StatisticFigure].Label, IntervalLabels[(int)StatisticInterval]);
        }

        /// <summary>
        /// Procsses interval statistics in 'csvReader_csvProcessIntervalData'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void csvReader_csvProcessIntervalData(object sender, CSV_Reader.csvProcessDataEvntArgs e)
        {
            // Row 0 opens the first interval at the rounded start of its time; no step is added
            // here because there is no previous row.
            if (e.row == 0)
            {
                dListX.Clear();
                dListX.Add(roundToInterval((long)e.values[0]));

                dListY.Clear();
                if (StatisticFigure == StatisticFigures.Bat_Temp)
                {
                    dListY.Add(e.values[1]);
                    count = 1;
                }
                else if (StatisticFigure == StatisticFigures.Fuel_Consumption)
                {
                    dListY.Add(0.0);
                    Fuel_Filter.init(e.values[1]);
                }
                else
                    dListY.Add(0.0);
            }
            else if (newInterval((long)e.values[0], (long)oldValues[0]))
            {
                // A boundary between the previous row and this one opens a new slot at this row's
                // rounded time.
                dListX.Add(roundToInterval((long)e.values[0]));
                if (StatisticFigure == StatisticFigures.Bat_Temp)
                {
                    dListY.Add(e.values[1]);
                    // The sample is averaged in below, as on every later row of the interval.
                    count = 0;
                }
                else if (StatisticFigure == StatisticFigures.Fuel_Consumption)
                {
                    // Zeroes the filter's total so the new slot receives only fuel used from here
                    // on.
                    Fuel_Filter.clearConsumedFuel();
                    dListY.Add(0);
                }
                else
                    dListY.Add(0.0);
            }
            // Every row after the first adds the step that leads to it to its own interval, so the
            // step that crosses a boundary counts too.
            if (e.row > 0)
            {
                switch (StatisticFigure)
                {
                    case StatisticFigures.FMP_Grid_Energy:
                        // Columns here: 1 voltage, 2 FMP current, 3 generator state. Grid energy
                        // takes only steps where neither end is 1.0, the complement of the
                        // generator case below.
                        if (e.values[3] != 1.0 && oldValues[3] != 1.0)
                            dListY[dListY.Count - 1] += 0.5 * 0.5 / ticks_1h * (e.values[0] - oldValues[0]) * (e.values[1] + oldValues[1]) * (e.values[2] + oldValues[2]) / 1000.0;
                        break;

                    case StatisticFigures.FMP_Gen_Energy:
                        if (e.values[3] == 1.0 || oldValues[3] == 1.0)
                            dListY[dListY.Count - 1] += 0.5 * 0.5 / ticks_1h * (e.values[0] - oldValues[0]) * (e.values[1] + oldValues[1]) * (e.values[2] + oldValues[2]) / 1000.0;
                        break;

                    case StatisticFigures.FPV_Energy:
                    case StatisticFigures.FPW_Energy:
                    case StatisticFigures.Load_Energy:
                        // Same trapezoid kWh step as the overall pass, with 0.5 * 0.5 averaging
                        // the voltage and current ends.
                        dListY[dListY.Count - 1] += 0.5 * 0.5 / ticks_1h * (e.values[0] - oldValues[0]) * (e.values[1] + oldValues[1]) * (e.values[2] + oldValues[2]) / 1000.0;
                        break;

					case StatisticFigures.Fuel_Consumption:
						Fuel_Filter.Sample = e.values[1];
						// Assigned, not added, because ConsumedFuel already totals the slot since
						// the last clear.
						dListY[dListY.Count - 1] = Fuel_Filter.ConsumedFuel;
						break;

                    case StatisticFigures.Gen_Hours:
                        // Column 1 is the generator state here; only steps with both ends at 1.0
                        // count as hours.
                        if (e.values[1] == 1.0 && oldValues[1] == 1.0)
                            dListY[dListY.Count - 1] += (e.values[0] - oldValues[0]) / ticks_1h;
                        break;

                    case StatisticFigures.Bat_Temp:
                        // Running mean over count earlier samples: mean 20 from 3 samples and a
                        // reading of 24 give (3*20 + 24)/4 = 21.
                        dListY[dListY.Count - 1] = (count * dListY[dListY.Count - 1] + e.values[1]) / (count + 1);
                        count++;
                        break;

                }
            }

            e.values.CopyTo(oldValues, 0);            
        }

        /// <summary>
        /// Compares the previous and current row times, so a boundary is only seen between two
        /// consecutive rows.
        /// </summary>
        private bool newInterval(long newDate, long oldDate)
        {
            switch (StatisticInterval)
            {
                case StatisticIntervals.Daily:
                    // Day of month differs, e.g. 23:50 and 00:10 of the next day.
                    return new DateTime(newDate).Day != new DateTime(oldDate).Day;

                case StatisticIntervals.Weekly:
                    // True only when the previous row falls on a Sunday and this one on a Monday,
                    // matching the Monday start used by roundToInterval.
                    if ((new DateTime(newDate).DayOfWeek == DayOfWeek.Monday) && (new DateTime(oldDate).DayOfWeek == DayOfWeek.Sunday))
                        return true;
                    else
                        return false;

                case StatisticIntervals.Monthly:
                    return new DateTime(newDate).Month != new DateTime(oldDate).Month;
            }
            // Reached only for values outside the three enum members.
            return false;
        }

        /// <summary>
        /// Returns the ticks of the start of the interval that holds Date.
        /// </summary>
        private double roundToInterval(long Date)
        {            
            DateTime date = new DateTime(Date);

            switch (StatisticInterval)
            {
                case StatisticIntervals.Daily:
                    // Drops the time of day; DateTimeKind.Utc only tags the value and does not
                    // change its Ticks.
                    return new DateTime(
                        date.Year,
                        date.Month,
                        date.Day,
                        0,
                        0,
                        0,
                        DateTimeKind.Utc).Ticks;

                case StatisticIntervals.Weekly:
                    date = new DateTime(
                        date.Year,
                        date.Month,
                        date.Day,
                        0,
                        0,
                        0,
                        DateTimeKind.Utc);

                    // Steps back to Monday, e.g. Wednesday 14:30 becomes Monday 00:00 two days
                    // earlier.
                    switch (date.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            return date.Ticks;
                        case DayOfWeek.Tuesday:
                            return date.AddDays(-1).Ticks;
                        case DayOfWeek.Wednesday:
                            return date.AddDays(-2).Ticks;
                        case DayOfWeek.Thursday:
                            return date.AddDays(-3).Ticks;
                        case DayOfWeek.Friday:
                            return date.AddDays(-4).Ticks;
                        case DayOfWeek.Saturday:
                            return date.AddDays(-5).Ticks;
                        case DayOfWeek.Sunday:
                            return date.AddDays(-6).Ticks;
                    }
                    break;

                case StatisticIntervals.Monthly:
                    // First day of the month at midnight.
                    return new DateTime(
                        date.Year,
                        date.Month,
                        1,
                        0,
                        0,
                        0,
                        DateTimeKind.Utc).Ticks;
            }
            // Start of the day, used for any interval value outside the three listed.
            return new DateTime(
                        date.Year,
                        date.Month,
                        date.Day,
                        0,
                        0,
                        0,
                        DateTimeKind.Utc).Ticks;            
        }
    }
}
