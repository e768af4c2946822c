/*
 * Keeps a rolling history of one value taken from an ElementData. ShiftSeconds appends one raw
 * sample per call, and ShiftMinutes, ShiftHours and ShiftDays each roll the newest 60, 60 or 24
 * entries of the finer level into one new entry holding an average, a minimum and a maximum,
 * tagged with a caller-supplied timestamp. Each level lives in bounded queues trimmed from the
 * head to a configurable size. The Emulate methods fill the same queues with generated series
 * instead, and CheckEmulatedQueueSize trims them afterwards. The series are written to XML as
 * ';'-separated text and loaded back through either an XmlNode or an XmlReader.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using static Minenor.LibElements.SomeEnum;

namespace Minenor.LibElements
{
	/// <summary>
	/// Each instance adds itself to the list given to its constructor and reads both its samples
	/// and its XML attributes from relatedData. Locking is per queue: ShiftSeconds locks
	/// last_seconds, ShiftMinutes locks last_minutes, ShiftHours locks last_hours and ShiftDays
	/// locks last_days. The GetArray getters and the XML writers read without taking any lock.
	/// </summary>
	public class ElementDataRecord
	{
		/// <summary>
		/// Raw samples, one per successful ShiftSeconds call, with the oldest at the head;
		/// ShiftSeconds trims this queue to size_last_seconds.
		/// </summary>
		private Queue<float> last_seconds;
		/// <summary>
		/// The minute, hour and day levels each use four parallel queues: a timestamp, the average,
		/// the maximum and the minimum. The shift methods enqueue one item in all four and trim all
		/// four to the same limit, so entry i of each queue describes the same period. The loaders
		/// and the Emulate methods fill the four queues separately, so their counts can differ
		/// after those calls.
		/// </summary>
		private Queue<DateTime> last_minutes_datetime;
		private Queue<float> last_minutes;
		private Queue<float> last_minutes_max;
		private Queue<float> last_minutes_min;
		private Queue<DateTime> last_hours_datetime;
		private Queue<float> last_hours;
		private Queue<float> last_hours_max;
		private Queue<float> last_hours_min;
		private Queue<DateTime> last_days_datetime;
		private Queue<float> last_days;
		private Queue<float> last_days_max;
		private Queue<float> last_days_min;

		/// <summary>
		/// Upper bound on last_seconds. The trimming loops compare Count against it and drop
		/// entries from the head, so the newest samples are kept.
		/// </summary>
		private int size_last_seconds;
		public int Size_last_seconds{
			get {return size_last_seconds;}
		}
		/// <summary>
		/// Upper bound shared by the four minute queues. It defaults to 120 and is changed by the
		/// "m" token of the configuration string or by ReInitLength.
		/// </summary>
		private int size_last_minutes;
        public int Size_last_minutes
        {
            get { return size_last_minutes; }
        }
		/// <summary>
		/// Upper bound shared by the four hour queues. It defaults to 48 and is set by the "h"
		/// token or by ReInitLength.
		/// </summary>
		private int size_last_hours;
		public int Size_last_hours{
			get {return size_last_hours;}
		}

		/// <summary>
		/// Upper bound shared by the four day queues. It defaults to 366 and is set by the "d"
		/// token or by ReInitLength.
		/// </summary>
		private int size_last_days;
		public int Size_last_days{
			get {return size_last_days;}
		}

		/// <summary>
		/// Supplies the values and the id, name, group, subgroup and unit written to XML. Its
		/// disabled flag makes every Shift method return without changes. The Shift methods and the
		/// XML writers dereference it without a null check.
		/// </summary>
		public ElementData relatedData = null;
		/// <summary>
		/// Random source for EmulateEnergyMeterCounter and EmulateRandom; EmulateBusVoltage uses
		/// its own local Random instead.
		/// </summary>
		public System.Random arand;
		
		
		/// <summary>
		/// Produces the same token format that UpdateParamWithConfString parses, so the sizes
		/// round-trip. With the defaults the result is "s120,m120,h48,d366".
		/// </summary>
		public string GetRecordConfString(){
			
			return "s"+size_last_seconds +",m" + size_last_minutes + ",h" + size_last_hours+ ",d" + size_last_days;
			
		}
		/// <summary>
		/// Splits the string on commas and dispatches each token by its first character, 's', 'm',
		/// 'h' or 'd', case-sensitively. The rest of the token goes to
		/// SomeFunctions.TryParseAndWriteUInt with a per-level pair of numbers: 120 and 10000 for
		/// seconds and minutes, 48 and 10000 for hours, 10 and 10000 for days. A size changes only
		/// when that call returns true. Tokens starting with any other character are ignored,
		/// including ones with a leading space, so the " m30" in "s60, m30" leaves the minute size
		/// as it was. Queues are not resized here.
		/// </summary>
		public void  UpdateParamWithConfString(string rec_confg_string){
			// An empty string yields a single empty token, which matches no prefix and changes
			// nothing.
			string[] confs = rec_confg_string.Split(new char[]{','});
			if(confs.Length>0){
				for (int i=0; i<confs.Length;i++){
					if(confs[i].StartsWith("s")){
						UInt32 new_size = 0;
						if(SomeFunctions.TryParseAndWriteUInt( confs[i].Substring(1), ref new_size,120, 10000)){
							this.size_last_seconds = (int)new_size;
						}
					}else if(confs[i].StartsWith("m")){
						UInt32 new_size = 0;
						if(SomeFunctions.TryParseAndWriteUInt( confs[i].Substring(1), ref new_size,120, 10000)){
							this.size_last_minutes = (int)new_size;
						}

					}else if(confs[i].StartsWith("h")){
						UInt32 new_size = 0;
						if(SomeFunctions.TryParseAndWriteUInt( confs[i].Substring(1), ref new_size, 48, 10000)){
							this.size_last_hours  = (int)new_size;
						}

					}else if(confs[i].StartsWith("d")){
						UInt32 new_size = 0;
						if(SomeFunctions.TryParseAndWriteUInt( confs[i].Substring(1), ref new_size, 10, 10000)){
							this.size_last_days  = (int)new_size;
						}

					}
				}
			
			
			}
		}
		
		/// <summary>
		/// Registers this record in elementDataRecords first, so the list holds it even if applying
		/// the configuration string throws later. Sizes start at 120 seconds, 120 minutes, 48 hours
		/// and 366 days. A non-empty configuration string then overrides some of them. Only
		/// afterwards are the thirteen queues created, so their initial capacities use the final
		/// sizes. The capacities only preallocate: a Queue still grows past them, and the limits
		/// are kept by the trimming loops.
		/// </summary>
		public ElementDataRecord( ElementData data, List<ElementDataRecord> elementDataRecords, string record_conf_string)
		{
			arand = new Random();
			
			elementDataRecords.Add( this);
			this.relatedData = data;
			
			size_last_seconds = 120; size_last_minutes = 120; size_last_hours=48; size_last_days = 366;
			
			
			// Only the empty string skips configuration; a null string is not equal to "" and goes
			// on to Split.
			if (record_conf_string!=""){
				UpdateParamWithConfString( record_conf_string);
			}
			
			
			last_seconds = new Queue<float>(  size_last_seconds);
			last_minutes_datetime = new Queue<DateTime>( size_last_minutes);
			last_minutes = new Queue<float>(  size_last_minutes);
			last_minutes_max = new Queue<float>( size_last_minutes);
			last_minutes_min = new Queue<float>( size_last_minutes);
			last_hours_datetime = new Queue<DateTime>( size_last_hours);
			last_hours = new Queue<float>(  size_last_hours);
			last_hours_max = new Queue<float>(  size_last_hours);
			last_hours_min = new Queue<float>( size_last_hours);
			last_days_datetime = new Queue<DateTime>(  size_last_days);
			last_days = new Queue<float>(  size_last_days);
			last_days_max = new Queue<float>(  size_last_days);
			 last_days_min = new Queue<float>(  size_last_days);
			
			
		}
		
		/// <summary>
		/// Changes only the four limits, with no range check on the arguments. Existing queues keep
		/// their entries until the next shift at that level, or CheckEmulatedQueueSize, trims them
		/// from the head.
		/// </summary>
		public void ReInitLength( int size_second, int size_minutes , int size_hours, int size_day){
		    size_last_seconds = size_second;
		    size_last_minutes = size_minutes;
		    size_last_hours = size_hours;
		    size_last_days = size_day;
		    
		    }
		
		/// <summary>
		/// Averages the newest `number` entries: the element at position p (0 at the head) counts
		/// when p &gt;= Count - number. With [2,4,6,8] and number 2, positions 2 and 3 qualify and
		/// the result is (6+8)/2 = 7. With number at or above Count, every element is averaged. An
		/// empty queue returns 0. When number is 0 or negative no element qualifies, and 0f/0 gives
		/// NaN. The queue is locked so ShiftSeconds cannot enqueue during the walk.
		/// </summary>
		public static float GetAverageLast( Queue<float> aQueue, int number){
			float totalrecord = 0;
			
			int arraylength =0;
			int average_count =0;
			lock(aQueue){
				if (aQueue.Count==0){
					return 0;	
				}else{
					foreach(float afloat in aQueue){
						
						if (arraylength>=aQueue.Count-number){
							totalrecord+=afloat;
							average_count++;
						}				
						arraylength++;
					}
				}
			}	
			return (float)totalrecord/(average_count);
		}
		
		/// <summary>
		/// Maps the exact lowercase names "second", "minute", "hour" and "day" to the average queue
		/// of that level; the min, max and timestamp queues are not consulted. Any other string,
		/// such as "seconds" or "Minute", returns null.
		/// </summary>
		public statistic GetStatistics(string period){
			if (period=="second"){
				return GetStatistics(last_seconds);
			}else if (period=="minute"){
				return GetStatistics(last_minutes);
			}else if (period=="hour"){
				return GetStatistics(last_hours);
			}else if (period=="day"){
				return GetStatistics(last_days);
			}
			return null;
		}
		/// <summary>
		/// Needs at least two entries; with zero or one, the statistic object is returned as
		/// constructed. Otherwise the first pass sums the values, tracks extremes against the
		/// statistic's initial maximum and minimum, and sets average and queueLength. The second
		/// pass sums squared deviations and divides by the count, giving the population standard
		/// deviation in ecartType. Example: [2,4,6] gives average 4, squared deviations 4+0+4 = 8,
		/// and ecartType sqrt(8/3) ≈ 1.63.
		/// </summary>
		private statistic GetStatistics(Queue<float> aQueue){
			int queueCount = aQueue.Count;
			
			statistic stat = new statistic();
			float sumxi = 0;
			int record = 0;
			
			lock(aQueue){
				if(aQueue.Count>1){
		            foreach (float afloat in aQueue){
		                
		                sumxi += afloat;
		                record++;
		                if (afloat>stat.maximum) stat.maximum = afloat;
		                if (afloat<stat.minimum) stat.minimum = afloat;
		                if (record>queueCount) break;
		            }
		            stat.average = sumxi / record;
		            stat.queueLength = record;
		            
		            sumxi = 0;
		            foreach (float afloat in aQueue)
		            {
		                
		                sumxi += (afloat -stat.average)*(afloat  -stat.average);
		                record--;
		                if (record<0)break;
		            }
		            stat.ecartType = (float)Math.Sqrt(sumxi/(stat.queueLength ));
		        }
            }
			return stat;
		}
		/// <summary>
		/// Private alias that forwards to GetStatistics(Queue&lt;float&gt;).
		/// </summary>
		private statistic GetStatistic(Queue<float> aQueue){
			return GetStatistics( aQueue);
		}
		
		
		/// <summary>
		/// Appends one sample from relatedData and trims last_seconds to size_last_seconds. A NaN
		/// reading is stored as 0. Because the catch block is empty, any exception from reading or
		/// converting the value drops that second without a trace and leaves the queue unchanged.
		/// Fewer stored samples delay the point at which ShiftMinutes finds the 60 it needs.
		/// </summary>
		public void ShiftSeconds( ){
			if (relatedData.disabled) return;
			try{
				float avalue = (float)relatedData.getObject();
				
				if (Single.IsNaN(avalue)){
					avalue = 0;
					GC.KeepAlive(avalue);
				}
				lock(last_seconds){
					
					last_seconds.Enqueue (avalue);
					
					while (last_seconds.Count>size_last_seconds){
						last_seconds.Dequeue();
						
					}
				}
			}catch{
			
			}
		}
		  /// <summary>
		  /// Writes the maximum and minimum of the newest `size` entries into max and min, using
		  /// the same position rule as GetAverageLast. For [3,7,5,9] with size 2, positions 2 and 3
		  /// qualify, giving max 9 and min 5. An empty queue yields 0 for both. If size is 0 or
		  /// negative nothing qualifies, and the outputs keep Single.MinValue and Single.MaxValue.
		  /// The queue is locked for the walk.
		  /// </summary>
		  public static void GetMinMax( Queue<float> aQueue, int size,ref float max, ref float min){
               max = Single.MinValue;min = Single.MaxValue;
             
              
                int count_queue = 0;
                lock(aQueue){
                    if (aQueue.Count >0){
                        foreach( float adoubl in aQueue)
                        {
                             if (count_queue >= aQueue.Count-size)
                            { 
                              if (max < (float)adoubl) max = (float)adoubl;
                              if (min > (float)adoubl) min = (float)adoubl;
                             }
                                count_queue++;
                        }
                    }else{
                           max = 0;
                          min =0;
                    }
                }
            }
             /// <summary>
             /// Minimum-only form of GetMinMax with the same window rule. It gives 0 for an empty
             /// queue and Single.MaxValue when size selects nothing.
             /// </summary>
             public static void GetMin( Queue<float> aQueue, int size,  ref float min){
                 min = Single.MaxValue;
               
                
                int count_queue = 0;
                lock(aQueue){
                    if (aQueue.Count >0){
                        foreach( float adoubl in aQueue)
                        {
                             if (count_queue >= aQueue.Count-size)
                            {
                              
                              if (min > (float)adoubl) min = (float)adoubl;
                             }
                                count_queue++;
                        }
                    }else{
                         
                          min =0;
                    }
                }
            }
            /// <summary>
            /// Maximum-only form of GetMinMax. It gives 0 for an empty queue and Single.MinValue,
            /// the most negative float, when size selects nothing.
            /// </summary>
            public static void GetMax( Queue<float> aQueue, int size,  ref float max){
               max = Single.MinValue;
               
                int count_queue = 0;
                lock(aQueue){
                    if (aQueue.Count >0){
                        foreach( float adoubl in aQueue)
                        {
                             if (count_queue >= aQueue.Count-size)
                            { 
                              if (max < (float)adoubl) max = (float)adoubl;
                             }
                                count_queue++;
                        }
                    }else{
                           max = 0;
                    }
                }
            }
		
		/// <summary>
		/// Rolls the newest 60 second samples into one minute entry tagged with the given
		/// timestamp: their average, maximum and minimum. The method returns without change until
		/// at least 60 samples exist, so the first minute entry appears only after 60 stored
		/// samples. The window is always the newest 60 samples whenever they were taken, so calls
		/// closer together than 60 samples give overlapping windows. Each of the four minute queues
		/// is then trimmed to size_last_minutes.
		/// </summary>
		public void ShiftMinutes( DateTime lastMinuteDateTime ){
			if (relatedData.disabled) return;
			
			
			if( last_seconds.Count  <60) return;
			
			
				// The lock is on last_minutes, which EmulateRandom, EmulateSinus and the XmlReader
				// loader also take. Reads from last_seconds are guarded by the helpers' own lock
				// on that queue.
				lock(last_minutes){
					last_minutes_datetime.Enqueue (lastMinuteDateTime);
					last_minutes.Enqueue (GetAverageLast( last_seconds,60));
					
					float max60sec=0  , min60sec=0;
					
					
					
					
					GetMinMax(last_seconds ,60, ref max60sec , ref min60sec );
					last_minutes_max.Enqueue (max60sec);
					last_minutes_min.Enqueue (min60sec);
					// Each of the four queues is trimmed separately, so they stay equal in length
					// only if they were equal before this call.
					while (last_minutes_datetime.Count>size_last_minutes){
						last_minutes_datetime.Dequeue();
						
					}
					while (last_minutes.Count>size_last_minutes){
						last_minutes.Dequeue();
						
					}
					while (last_minutes_max.Count>size_last_minutes){
						last_minutes_max.Dequeue();
					}
					while (last_minutes_min.Count>size_last_minutes){
						last_minutes_min.Dequeue();
					}
				}

		}
		
		/// <summary>
		/// Fills the hour and day levels with a synthetic rising meter reading. Each level starts
		/// at a random value from 0 to 9999, and each step adds 70 plus a draw from 0 to 9. With a
		/// start of 1000 and a draw of 5, the step ends at 1075 and is stored as max 1075, min 1000
		/// and average 1037.5; the next step starts at 1075. Timestamps run from size periods
		/// before now up to one period before now. Entries are appended to the existing contents
		/// without trimming, which is left to CheckEmulatedQueueSize. Minutes and seconds are
		/// untouched.
		/// </summary>
		public void EmulateEnergyMeterCounter(){
			
			
			DateTime myDate = System.DateTime.Now;
			lock(last_hours){
				
				float start_val = (float)(arand.Next( 10000));
				for (int i=0;i<size_last_hours;i++){
					last_hours_datetime.Enqueue(myDate.AddHours( -size_last_hours+i));
					
					double adouble = start_val + 70 +    ( arand.Next( 10));
					last_hours.Enqueue((float)(start_val + adouble)/2);
					last_hours_max.Enqueue((float)adouble   );
					last_hours_min.Enqueue((float)start_val);
					start_val = (float)adouble;
				}
				
				
				start_val = (float)(arand.Next( 10000));
				for (int i=0;i<size_last_days;i++){
					last_days_datetime.Enqueue(myDate.AddDays( -size_last_days+i));
					
					double adouble = start_val + 70 +    ( arand.Next( 10));
					last_days.Enqueue((float)(start_val+adouble)/2);
					last_days_max.Enqueue((float)adouble   );
					last_days_min.Enqueue((float)start_val);
					start_val = (float)adouble;
				}
			}
		}
		
		
		/// <summary>
		/// Appends the given day averages together with the matching entries of value_min and
		/// value_max. Both of those arrays must be at least as long as value, or indexing throws
		/// IndexOutOfRangeException. EnqueueDays then appends size_last_days timestamps regardless
		/// of value.Length, so the timestamp and value queues match in length only when
		/// value.Length equals size_last_days. The lock taken is last_hours, while ShiftDays locks
		/// last_days.
		/// </summary>
		public void EmulateDaysFromFloatArrays(float[] value, float[] value_min, float[] value_max)
		{
			
			
			
			DateTime myDate = System.DateTime.Now;
			lock(last_hours){
				
				
				for (int i=0;i<value.Length;i++){
					last_days.Enqueue(value[i]);
					last_days_max.Enqueue(value_max[i]);
					last_days_min.Enqueue(value_min[i]);
					
				}
				EnqueueDays();
				
			}
		}
		
		/// <summary>
		/// Appends size_last_days daily timestamps ending one day before now. With a size of 3 they
		/// are now minus 3, 2 and 1 days, oldest first. It takes no lock, does no trimming and
		/// leaves the value queues alone, so it pairs with methods that have just appended the same
		/// number of values.
		/// </summary>
		public void EnqueueDays()
		{
			DateTime myDate = System.DateTime.Now;
			
				for (int i=0;i<size_last_days;i++){
					last_days_datetime.Enqueue(myDate.AddDays( -size_last_days+i));
					
				}
		
		}
		/// <summary>
		/// Hourly counterpart of EnqueueDays: appends size_last_hours timestamps, from that many
		/// hours before now up to one hour before now, without locking or trimming.
		/// </summary>
		public void EnqueueHours()
		{
			DateTime myDate = System.DateTime.Now;
			
				for (int i=0;i<size_last_hours;i++){
					last_hours_datetime.Enqueue(myDate.AddHours( -size_last_hours+i));
					
				}
		
		}
		/// <summary>
		/// Minute counterpart of EnqueueDays: appends size_last_minutes timestamps ending one
		/// minute before now, without locking or trimming.
		/// </summary>
		public void EnqueueMinutes()
		{
			DateTime myDate = System.DateTime.Now;
			
				for (int i=0;i<size_last_minutes;i++){
					last_minutes_datetime.Enqueue(myDate.AddMinutes( -size_last_minutes+i));
					
				}
		
		}
		
		/// <summary>
		/// Fills every level with a flat 54 series, except that some randomly chosen days get
		/// average 52.5, minimum 47 and maximum 54. The number of draws is size_last_days/15, which
		/// is 24 with 366 days. Next(size_last_days - 1) picks indexes from 0 to size_last_days -
		/// 2, and a repeated index is skipped rather than redrawn, so fewer days may be chosen.
		/// Timestamps are then appended for the day, hour and minute levels; seconds have no
		/// timestamp queue. Nothing is locked or trimmed.
		/// </summary>
		public void EmulateBusVoltage(){
			List<int>  days_under_volt = new List<int>();
			Random rdm2 = new Random();
			for (int i=0;i<(this.size_last_days/15);i++){
				int aRand = rdm2.Next(this.size_last_days-1);
				if (!days_under_volt.Contains(aRand)){
					days_under_volt.Add(aRand);
				}
			
				
			}
			
			for (int i=0;i<size_last_days;i++){
				if (days_under_volt.Contains(i)){
					last_days.Enqueue( 52.5F);
					last_days_min.Enqueue( 47F);
					last_days_max.Enqueue( 54F);
				}else{
					last_days.Enqueue(54);
					last_days_min.Enqueue(54);
					last_days_max.Enqueue(54);
				}
			}

			for (int i=0;i<size_last_hours;i++){
				last_hours.Enqueue(54);
				last_hours_min.Enqueue(54);
				last_hours_max.Enqueue(54);
			
			}

			for (int i=0;i<size_last_minutes;i++){
				last_minutes.Enqueue(54);
				last_minutes_min.Enqueue(54);
				last_minutes_max.Enqueue(54);
			
			}

			for (int i=0;i<size_last_seconds;i++){
				last_seconds.Enqueue(54);
			
			}
			
			EnqueueDays();
			
			EnqueueHours();
			
			EnqueueMinutes();
		}
		
		/// <summary>
		/// Trims all thirteen queues from the head so that none exceeds its limit, keeping the
		/// newest entries. The Emulate methods and the loaders append without trimming, and this
		/// brings the queues back within the sizes. It takes no locks.
		/// </summary>
		public void CheckEmulatedQueueSize(){
			while (last_seconds.Count>size_last_seconds){
						last_seconds.Dequeue();
						
			}
			
			while (last_minutes_datetime.Count>size_last_minutes){
				last_minutes_datetime.Dequeue();
				
			}
			while (last_minutes.Count>size_last_minutes){
				last_minutes.Dequeue();
				
			}
			while (last_minutes_max.Count>size_last_minutes){
				last_minutes_max.Dequeue();
			}
			while (last_minutes_min.Count>size_last_minutes){
				last_minutes_min.Dequeue();
			}
			while (last_hours_datetime.Count>size_last_hours){
				last_hours_datetime.Dequeue();
				
			}
			while (last_hours.Count>size_last_hours){
				last_hours.Dequeue();
				
			}
			while (last_hours_max.Count>size_last_hours){
				last_hours_max.Dequeue();
			}
			while (last_hours_min.Count>size_last_hours){
				last_hours_min.Dequeue();
			}

			while (last_days_datetime.Count>size_last_days){
				last_days_datetime.Dequeue();
				
			}
			while (last_days.Count>size_last_days){
				last_days.Dequeue();
				
			}
			while (last_days_max.Count>size_last_days){
				last_days_max.Dequeue();
			}
			while (last_days_min.Count>size_last_days){
				last_days_min.Dequeue();
			}
		}
		/// <summary>
		/// Fills every level with random values scaled by the current reading. Seconds get [0.5,
		/// 1.5) times the reading. Minutes, hours and days get an average of [0, 1) times it, a
		/// maximum that adds another 0.5 to 1.5 times it, and a minimum that subtracts an amount of
		/// the same kind, so a minimum can be negative even for a positive reading. With a reading
		/// of 10 and draws 0.4, 0.2 and 0.7, the entry has average 4, maximum 4 + 7 = 11 and
		/// minimum 4 − 12 = −8. An exception from reading the value propagates to the caller.
		/// </summary>
		public void EmulateRandom(){
			DateTime myDate = System.DateTime.Now;
			lock(last_minutes){
				
			
				float start_val = (float)relatedData.getObject();
				for (int i=0;i<size_last_seconds;i++){
					
					double adouble = start_val * (0.5 + arand.NextDouble());
					last_seconds.Enqueue ((float)adouble);
					
				}

				for (int i=0;i<size_last_minutes;i++){
					double adouble = start_val *   (arand.NextDouble());
					last_minutes.Enqueue((float)adouble);
					last_minutes_max.Enqueue((float)(adouble + start_val * (0.5 + arand.NextDouble()))  );
					last_minutes_min.Enqueue((float)(adouble - start_val * (0.5 + arand.NextDouble()))  );
				}

				for (int i=0;i<size_last_hours;i++){
					double adouble = start_val * (arand.NextDouble());
					last_hours.Enqueue((float)adouble);
					last_hours_max.Enqueue((float)(adouble + start_val * (0.5 + arand.NextDouble()))  );
					last_hours_min.Enqueue((float)(adouble - start_val * (0.5 + arand.NextDouble()))  );
				}
				
				for (int i=0;i<size_last_days;i++){
					double adouble = start_val *  ( arand.NextDouble());
					last_days.Enqueue((float)adouble);
					last_days_max.Enqueue((float)(adouble + start_val * (0.5 + arand.NextDouble()))  );
					last_days_min.Enqueue((float)(adouble - start_val * (0.5 + arand.NextDouble()))  );
				}
			
				EnqueueDays();
			
				EnqueueHours();
			
				EnqueueMinutes();
			
			}
			
		}
		
		/// <summary>
		/// Samples two full sine periods over size points, using a step of 4π/size. With size 8 the
		/// step is π/2, and the array is 0, 1, 0, −1, 0, 1, 0, −1 up to rounding.
		/// </summary>
		public float[] GetSinusArray(int size){
			float[] outputarray = new float[size];
			float rad2indice = (float)((4*  Math.PI) / size);
			for (int i=0;i<size; i++){
				outputarray[i]=(float)(Math.Sin( i *rad2indice));
			}
			return outputarray;
		}
		/// <summary>
		/// Adds a second wave whose step is 4π/size2, giving two periods every size2 points, so the
		/// sum lies in [−2, 2]. The array length is still size; size2 only sets the second
		/// frequency.
		/// </summary>
		public float[] GetSinusArray(int size, int size2){
			float[] outputarray = new float[size];
			float rad2indice = (float)((4*  Math.PI) / size);
			float rad2indice2 = (float)((4*  Math.PI) / size2);
			for (int i=0;i<size; i++){
				outputarray[i]=(float)(Math.Sin( i *rad2indice) + Math.Sin( i *rad2indice2));
			}
			return outputarray;
		}
		
		/// <summary>
		/// Builds one array of size_last_days points from two waves and scales the reading by 1 +
		/// y/2. For a positive reading every value therefore lies between 0 and twice the reading.
		/// Each level indexes that array by its own position: seconds by i/86400, minutes by
		/// i/1440, hours by i/24 and days by i, so all seconds and the early minutes use the first
		/// point. Each index must stay below size_last_days, which holds with the default sizes.
		/// The min/max bands are ±1 % for minutes, ±5 % for hours and ±20 % for days.
		/// </summary>
		public void EmulateSinus(){
			
			float[] yearsinus =  GetSinusArray(size_last_days, (size_last_days/3));
			
			
			DateTime myDate = System.DateTime.Now;
			lock(last_minutes){
				float start_val = (float)relatedData.getObject();
				for (int i=0;i<size_last_seconds;i++){
					float hoursinus =   start_val * (float)(1 + (yearsinus[i/(24*60*60)]/2));
					last_seconds.Enqueue ((float)( hoursinus));
				}

				for (int i=0;i<size_last_minutes;i++){
					float hoursinus =   start_val * (float)(1 + (yearsinus[i/24/60]/2));
					last_minutes.Enqueue((float)hoursinus);
					last_minutes_max.Enqueue((float)(hoursinus * (1.01) )  );
					last_minutes_min.Enqueue((float)(hoursinus * (0.99))  );
				}

				for (int i=0;i<size_last_hours;i++){
					float hoursinus =   start_val * (float)(1 + (yearsinus[i/24]/2));
					last_hours.Enqueue((float)hoursinus);
					last_hours_max.Enqueue((float)(hoursinus * (1.05))  );
					last_hours_min.Enqueue((float)(hoursinus * (0.95))  );
				}
				
				for (int i=0;i<size_last_days;i++){
					float daysinus =   start_val * (float)(1 + (yearsinus[i]/2));
					last_days.Enqueue((float)daysinus);
					last_days_max.Enqueue((float)(daysinus * (1.20))  );
					last_days_min.Enqueue((float)(daysinus * (0.80))  );
				}
			
				EnqueueDays();
			
				EnqueueHours();
			
				EnqueueMinutes();
			}
		}
		
		/// <summary>
		/// Rolls the newest 60 minute entries into one hour entry tagged with the given timestamp:
		/// the average of the minute averages, the lowest minute minimum and the highest minute
		/// maximum. The method returns without change until last_minutes holds 60 entries. Each
		/// minute queue is windowed separately, so the three figures describe the same minutes only
		/// when those queues are aligned at their tails. The four hour queues are then trimmed to
		/// size_last_hours.
		/// </summary>
		public void ShiftHours( DateTime lastHourDateTime){
			if (relatedData.disabled) return;
			
			if( last_minutes.Count  <60) return;
			
			lock(last_hours){
				last_hours_datetime.Enqueue (lastHourDateTime);
				last_hours.Enqueue (GetAverageLast(last_minutes , 60));
				
				float hour_min= 0 ;
				float hour_max= 0 ;
				GetMin( last_minutes_min, 60, ref hour_min);
				GetMax( last_minutes_max, 60, ref hour_max);
				last_hours_max.Enqueue( hour_max);
				last_hours_min.Enqueue(hour_min);
				while (last_hours_datetime.Count>size_last_hours){
					last_hours_datetime.Dequeue();
					
				}
				while (last_hours.Count>size_last_hours){
					last_hours.Dequeue();
					
				}
				while (last_hours_max.Count>size_last_hours){
					last_hours_max.Dequeue();
				}
				while (last_hours_min.Count>size_last_hours){
					last_hours_min.Dequeue();
				}

			}
		}

		/// <summary>
		/// Daily roll-up of the newest 24 hour entries, done the same way and gated on last_hours
		/// holding at least 24. The day's minimum and maximum come from the hour minimum and
		/// maximum queues, and the four day queues are then trimmed to size_last_days.
		/// </summary>
		public void ShiftDays(DateTime lastDayDateTime ){
			if (relatedData.disabled) return;
			
			if( last_hours.Count  <24) return;
			
			
			lock(last_days){
				last_days_datetime.Enqueue (lastDayDateTime);
				last_days.Enqueue (GetAverageLast(  last_hours, 24));
				
				float days_min= 0 ;
				float days_max= 0 ;
				GetMin( last_hours_min, 24, ref days_min);
				GetMax( last_hours_max, 24, ref days_max);
				last_days_max.Enqueue( days_max);
				last_days_min.Enqueue(days_min);
				while (last_days_datetime.Count>size_last_days){
					last_days_datetime.Dequeue();
					
				}
				while (last_days.Count>size_last_days){
					last_days.Dequeue();
					
				}
				while (last_days_max.Count>size_last_days){
					last_days_max.Dequeue();
				}
				while (last_days_min.Count>size_last_days){
					last_days_min.Dequeue();
				}
			}
		}
		
		
		/// <summary>
		/// The GetArray methods return Queue.ToArray copies ordered oldest first, so callers may
		/// keep or change them without affecting the record. The Length methods return a level's
		/// current timestamp count. None of these methods locks.
		/// </summary>
		public float[] GetArray_LastSeconds()
		{
			return last_seconds.ToArray();
		}
		
		public DateTime[] GetArray_DateTimeMinutes()
		{
			return last_minutes_datetime.ToArray();
		}
		
		public int GetArray_DateTimeMinutesLength()
		{
			return last_minutes_datetime.Count;
		}

		public float[] GetArray_LastMinutes()
		{
			return last_minutes.ToArray();
		}
		
		public float[] GetArray_LastMinutesMax()
		{
			return last_minutes_max.ToArray();
		}
		
		public float[] GetArray_LastMinutesMin()
		{
			return last_minutes_min.ToArray();
		}
		
		public DateTime[] GetArray_DateTimeHours()
		{
			return last_hours_datetime.ToArray();
		}
		public int GetArray_DateTimeHoursLength()
		{
			return last_hours_datetime.Count;
		}
		
		public float[] GetArray_LastHoursMax()
		{
			return last_hours_max.ToArray();
		}
		
		public float[] GetArray_LastHours()
		{
			return last_hours.ToArray();
		}
		
		public float[] GetArray_LastHoursMin()
		{
			return last_hours_min.ToArray();
		}
			
		public DateTime[] GetArray_DateTimeDays()
		{
			return last_days_datetime.ToArray();
		}
		
		public int GetArray_DateTimeDaysLength()
		{
			return last_days_datetime.Count;
		}

		public float[] GetArray_LastDays()
		{
			return last_days.ToArray();
		}
		
		public float[] GetArray_LastDaysMax()
		{
			return last_days_max.ToArray();
		}
		
		public float[] GetArray_LastDaysMin()
		{
			return last_days_min.ToArray();
		}
		
		/// <summary>
		/// Sums every stored minute average, not just the newest 60; an empty queue gives 0.
		/// </summary>
		public float GetSumLastMinutes()
		{
			float total = 0 ;
			float[] asum = last_minutes.ToArray();
			for (int i=0;i<asum.Length;i++){
				total +=asum[i];
			}
			return (float)total;
		}
		
		/// <summary>
		/// Formats as year-MM-ddTHH:mm with two-digit fields, matching the fixed offsets
		/// ParseDateTimeOptimized reads. The year is written without padding, so those offsets line
		/// up only for four-digit years.
		/// </summary>
		private string FastDateTimeToStringYYYYMMddTHHmm(DateTime adatetime){
			string temps = adatetime.Year + "-" +  adatetime.Month.ToString("00") + "-" + adatetime.Day.ToString("00") + "T" + adatetime.Hour.ToString("00") + ":" + adatetime.Minute.ToString("00");
			return temps;
		}
		
		/// <summary>
		/// Hour form: the minutes are written as a literal ":00", so any minutes in the stored
		/// timestamp are dropped.
		/// </summary>
		private string FastDateTimeToStringYYYYMMddTHH00(DateTime adatetime){
			string temps = adatetime.Year + "-" +  adatetime.Month.ToString("00") + "-" + adatetime.Day.ToString("00") + "T" + adatetime.Hour.ToString("00") + ":00";
			return temps;
		}
		/// <summary>
		/// Day form with year, month and day only; the time of day is dropped.
		/// </summary>
		private string FastDateTimeToStringYYYYMMdd(DateTime adatetime){
			string temps = adatetime.Year + "-" +  adatetime.Month.ToString("00") + "-" + adatetime.Day.ToString("00");
			return temps;
		}
		
		/// <summary>
		/// Writes two decimals in the shared number format, followed by a ';' terminator. Each list
		/// writer removes the final terminator only when the list has more than one value, so a
		/// single-value list keeps it; the loaders skip the resulting empty token.
		/// </summary>
		private string FastFloatToString(float afloat){
			return afloat.ToString("F2", MinenorStaticVars.theNumberFormat) + ";";
		}
		
		/// <summary>
		/// Packs each float into 4 bytes with BitConverter in the platform's byte order, so n
		/// floats give 4n bytes, with float k at offset 4k.
		/// </summary>
		public byte[] GetBytesOfFloatArray(float[] floatarray){
			int number_of_float = floatarray.Length;
			byte[] bytearray = new byte[number_of_float*4];
			int array_byte_indice = 0;
			foreach (float afloat in floatarray){
				byte[] bfloat = System.BitConverter.GetBytes((float) afloat);
				for (int i=0; i<4;i++){
					bytearray[i+array_byte_indice] = bfloat[i];
				}
				array_byte_indice += 4;
			}
			return bytearray;
		}
		
		
		
		/// <summary>
		/// Streams one data_record element to an open XmlWriter. Attributes: id and name always,
		/// group and subgroup when non-empty, unit when not Unit.none, and datetime as the current
		/// local time in the sortable "s" format. Thirteen children follow: seconds first, then for
		/// each of minutes, hours and days the timestamps, averages, minimums and maximums. Each
		/// timestamp element comes before its level's values; the XmlReader loader relies on this,
		/// because reading a timestamp element clears that level's four queues. The caller owns the
		/// writer and the enclosing document.
		/// </summary>
		public void addXMLText( XmlWriter xmlwriter, bool EncodeInBase64){
		    EncodeInBase64 = false;
		    
		    
		    int initializeLength = 2000;
			
			
			StringBuilder outputString = new StringBuilder(initializeLength);
			
			xmlwriter.WriteStartElement("data_record");
			
			
			
			
				xmlwriter.WriteStartAttribute("id");
				xmlwriter.WriteString(this.relatedData.id.ToString());
				xmlwriter.WriteEndAttribute();
			
				xmlwriter.WriteStartAttribute("name");
				xmlwriter.WriteString(this.relatedData.name);
				xmlwriter.WriteEndAttribute();
			
			if (this.relatedData.group!=""){
				
				xmlwriter.WriteStartAttribute("group");
				xmlwriter.WriteString(this.relatedData.group);
				xmlwriter.WriteEndAttribute();
			
			}
			if(this.relatedData.subgroup!=""){
				xmlwriter.WriteStartAttribute("subgroup");
				xmlwriter.WriteString(this.relatedData.subgroup);
				xmlwriter.WriteEndAttribute();
			
			}
			if(this.relatedData.unit!=Unit.none){
				xmlwriter.WriteStartAttribute("unit");
				xmlwriter.WriteString(SomeEnum.UnitToString(this.relatedData.unit));
				xmlwriter.WriteEndAttribute();
			
			}
			
			xmlwriter.WriteStartAttribute("datetime");
			xmlwriter.WriteString(DateTime.Now.ToString("s"));
			xmlwriter.WriteEndAttribute();
			
			
					
			
			
			// Each queue is copied to an array once before writing, without taking a lock.
			float[] last_seconds_array = this.last_seconds.ToArray();
			DateTime[] last_minutes_datetime_array = this.last_minutes_datetime.ToArray();
			float[] last_minutes_array = this.last_minutes.ToArray();
			float[] last_minutes_max_array = this.last_minutes_max.ToArray();
			float[] last_minutes_min_array = this.last_minutes_min.ToArray();
			DateTime[] last_hours_datetime_array = this.last_hours_datetime.ToArray();
			float[] last_hours_array = this.last_hours.ToArray();
			float[] last_hours_max_array = this.last_hours_max.ToArray();
			float[] last_hours_min_array = this.last_hours_min.ToArray();
			DateTime[] last_days_datetime_array = this.last_days_datetime.ToArray();
			float[] last_days_array = this.last_days.ToArray();
			float[] last_days_max_array = this.last_days_max.ToArray();
			float[] last_days_min_array = this.last_days_min.ToArray();
			

			xmlwriter.WriteStartElement("last_seconds");
			
			if (EncodeInBase64){
				//Base64 encode.
				byte[] filebytes = GetBytesOfFloatArray(last_seconds_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
			
				outputString = new StringBuilder(initializeLength);
				
				for (int i=0;i<last_seconds_array.Length;i++){
	
					outputString.Append( FastFloatToString(last_seconds_array[i]));
				
				}
				if (last_seconds_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				
				xmlwriter.WriteString(outputString.ToString());
			
			}
			xmlwriter.WriteEndElement();
			
		//-----------
		
		
			xmlwriter.WriteStartElement("last_minutes_datetime");
			if (!EncodeInBase64){
				outputString = new StringBuilder(initializeLength);
				
				
				
				
				for (int i=0;i<last_minutes_datetime_array.Length;i++){
					outputString.Append( FastDateTimeToStringYYYYMMddTHHmm( last_minutes_datetime_array[i] ) + ";");
	
					
				}
				
				// Timestamp lists strip the final ';' whenever they have at least one entry, while
				// the value lists strip it only above one entry.
				if (last_minutes_datetime_array.Length>0){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			
			//last_minutes
			xmlwriter.WriteStartElement("last_minutes");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_minutes_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				
				
				for (int i=0;i<last_minutes_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_minutes_array[i]));
				
				}
				if (last_minutes_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			//last_minutes_min
			xmlwriter.WriteStartElement("last_minutes_min");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_minutes_min_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				
				for (int i=0;i<last_minutes_min_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_minutes_min_array[i]));
				
				}
				if (last_minutes_min_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			//last_minutes_max
			xmlwriter.WriteStartElement("last_minutes_max");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_minutes_max_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				
				for (int i=0;i<last_minutes_max_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_minutes_max_array[i]));
				
				}
				if (last_minutes_max_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			
		//	last_hours_datetime
			xmlwriter.WriteStartElement("last_hours_datetime");
			if (!EncodeInBase64){
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_hours_datetime_array.Length;i++){
				
					outputString.Append( FastDateTimeToStringYYYYMMddTHH00( last_hours_datetime_array[i] ) + ";");
				
				}
				if (last_hours_datetime_array.Length>0){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			//last_hours
			xmlwriter.WriteStartElement("last_hours");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_hours_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_hours_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_hours_array[i]));
				
				}
				if (last_hours_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			//last_hours_min
			xmlwriter.WriteStartElement("last_hours_min");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_hours_min_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_hours_min_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_hours_min_array[i]));
				
				}
				if (last_hours_min_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			//last_hours_max
			xmlwriter.WriteStartElement("last_hours_max");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_hours_max_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_hours_max_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_hours_max_array[i]));
				
				}
				if (last_hours_max_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
		//	last_days_datetime
			xmlwriter.WriteStartElement("last_days_datetime");
			if (!EncodeInBase64){
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_days_datetime_array.Length;i++){
				
								outputString.Append( FastDateTimeToStringYYYYMMdd( last_days_datetime_array[i] ) + ";");
				
				}
				if (last_days_datetime_array.Length>0){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
				xmlwriter.Flush();
			}
			
			xmlwriter.WriteEndElement();
			//last_days
			xmlwriter.WriteStartElement("last_days");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_days_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_days_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_days_array[i]));
				
				}
				if (last_days_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();


			//last_days_min
			xmlwriter.WriteStartElement("last_days_min");
			if (EncodeInBase64){
				byte[] filebytes = GetBytesOfFloatArray(last_days_min_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_days_min_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_days_min_array[i]));
				
				}
				if (last_days_min_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();

			//last_days_max
			xmlwriter.WriteStartElement("last_days_max");
			if (EncodeInBase64){
				//Base64 encode.
				byte[] filebytes = GetBytesOfFloatArray(last_days_max_array);
				xmlwriter.WriteBase64(filebytes,0,filebytes.Length);
			
			}else{
				outputString = new StringBuilder(initializeLength);
				for (int i=0;i<last_days_max_array.Length;i++){
					
					outputString.Append( FastFloatToString(last_days_max_array[i]));
				
				}
				if (last_days_max_array.Length>1){
					outputString.Remove(outputString.Length-1,1);
				}
				xmlwriter.WriteString(outputString.ToString());
			}
			xmlwriter.WriteEndElement();
			
			
			// Closes data_record; each child above was closed by its own WriteEndElement.
			xmlwriter.WriteEndElement();
		}



/// <summary>
/// Uses the same byte layout as GetBytesOfFloatArray, 4 bytes per float in BitConverter order, and
/// returns it as one Base64 string. An empty array gives an empty string.
/// </summary>
public string GetStringByteArrayFromFloat(float[] array)
{
   //converts float array into byte array and then converts it to a base64 string
   
   Byte[] bytes = new Byte[array.Length * 4];  
  
    for (int x = 0; x < array.Length; x++) 
    {
        //convert float to byte[] byte table
        Byte[] aBytes = BitConverter.GetBytes(array[x]);
        int newposition = x * 4;
        for (int x2 = 0; x2 < 4; x2++) 
        {
            bytes[newposition + x2] = aBytes[x2];
        }
    }
    //return Base64 string
       return Convert.ToBase64String(bytes);
   
       
}
		
		/// <summary>
		/// DOM counterpart of addXMLText. It creates a data_record element in xmldoc with the same
		/// attributes and the same thirteen children, in the same order and with the same text
		/// formats. The element is not appended to the document; the caller attaches the returned
		/// element.
		/// </summary>
		public System.Xml.XmlElement getXML( System.Xml.XmlDocument xmldoc){
			
		    
		    int initializeLength = 2000;
			
			
			StringBuilder outputString = new StringBuilder(initializeLength);
			
			XmlElement xmldr =xmldoc.CreateElement("","data_record","");
			
			
			
			
			xmldr.SetAttribute("id",this.relatedData.id.ToString());
			xmldr.SetAttribute("name",this.relatedData.name);
			if (this.relatedData.group!=""){
			
				xmldr.SetAttribute("group",this.relatedData.group);
				
			
			}
			if(this.relatedData.subgroup!=""){
				xmldr.SetAttribute("subgroup",this.relatedData.subgroup);
			
			}
			if(this.relatedData.unit!=Unit.none){
				xmldr.SetAttribute("unit",SomeEnum.UnitToString(this.relatedData.unit));
			
			}
			
			xmldr.SetAttribute("datetime",DateTime.Now.ToString("s"));
			
			
					
			
			XmlElement last_seconds_xml =xmldoc.CreateElement("","last_seconds","");
			XmlElement last_minutes_datetime_xml =xmldoc.CreateElement("","last_minutes_datetime","");
			XmlElement last_minutes_xml =xmldoc.CreateElement("","last_minutes","");
			XmlElement last_minutes_max_xml =xmldoc.CreateElement("","last_minutes_max","");
			XmlElement last_minutes_min_xml =xmldoc.CreateElement("","last_minutes_min","");
			XmlElement last_hours_datetime_xml =xmldoc.CreateElement("","last_hours_datetime","");
			XmlElement last_hours_xml =xmldoc.CreateElement("","last_hours","");
			XmlElement last_hours_max_xml =xmldoc.CreateElement("","last_hours_max","");
			XmlElement last_hours_min_xml =xmldoc.CreateElement("","last_hours_min","");
			XmlElement last_days_datetime_xml =xmldoc.CreateElement("","last_days_datetime","");
			XmlElement last_days_xml =xmldoc.CreateElement("","last_days","");
			XmlElement last_days_max_xml =xmldoc.CreateElement("","last_days_max","");
			XmlElement last_days_min_xml =xmldoc.CreateElement("","last_days_min","");
			
			
			
			
			float[] last_seconds_array = this.last_seconds.ToArray();
			DateTime[] last_minutes_datetime_array = this.last_minutes_datetime.ToArray();
			float[] last_minutes_array = this.last_minutes.ToArray();
			float[] last_minutes_max_array = this.last_minutes_max.ToArray();
			float[] last_minutes_min_array = this.last_minutes_min.ToArray();
			DateTime[] last_hours_datetime_array = this.last_hours_datetime.ToArray();
			float[] last_hours_array = this.last_hours.ToArray();
			float[] last_hours_max_array = this.last_hours_max.ToArray();
			float[] last_hours_min_array = this.last_hours_min.ToArray();
			DateTime[] last_days_datetime_array = this.last_days_datetime.ToArray();
			float[] last_days_array = this.last_days.ToArray();
			float[] last_days_max_array = this.last_days_max.ToArray();
			float[] last_days_min_array = this.last_days_min.ToArray();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_seconds_array.Length;i++){

				outputString.Append( FastFloatToString(last_seconds_array[i]));
			
			}
			if (last_seconds_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_seconds_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_minutes_datetime_array.Length;i++){
				outputString.Append( FastDateTimeToStringYYYYMMddTHHmm( last_minutes_datetime_array[i] ) + ";");

				
			}
			
			if (last_minutes_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			last_minutes_datetime_xml.InnerText = outputString.ToString();
			outputString = new StringBuilder(initializeLength);
			
			
			for (int i=0;i<last_minutes_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_minutes_array[i]));
			
			}
			if (last_minutes_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_minutes_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_minutes_min_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_minutes_min_array[i]));
			
			}
			if (last_minutes_min_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_minutes_min_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_minutes_max_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_minutes_max_array[i]));
			
			}
			if (last_minutes_max_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_minutes_max_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_hours_datetime_array.Length;i++){
				
				outputString.Append( FastDateTimeToStringYYYYMMddTHH00( last_hours_datetime_array[i] ) + ";");
			
			}
			if (last_hours_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			last_hours_datetime_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_hours_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_hours_array[i]));
			
			}
			if (last_hours_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_hours_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_hours_min_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_hours_min_array[i]));
			
			}
			if (last_hours_min_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_hours_min_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_hours_max_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_hours_max_array[i]));
			
			}
			if (last_hours_max_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_hours_max_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_days_datetime_array.Length;i++){
				
				outputString.Append( FastDateTimeToStringYYYYMMdd( last_days_datetime_array[i] ) + ";");
			
			}
			if (last_days_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			last_days_datetime_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_days_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_days_array[i]));
			
			}
			if (last_days_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_days_xml.InnerText = outputString.ToString();


			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_days_min_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_days_min_array[i]));
			
			}
			if (last_days_min_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_days_min_xml.InnerText = outputString.ToString();
			
			outputString = new StringBuilder(initializeLength);
			
			for (int i=0;i<last_days_max_array.Length;i++){
				
				outputString.Append( FastFloatToString(last_days_max_array[i]));
			
			}
			if (last_days_max_array.Length>1){
				outputString.Remove(outputString.Length-1,1);
			}
			last_days_max_xml.InnerText = outputString.ToString();
			
			
			
			
			xmldr.AppendChild(last_seconds_xml);
			xmldr.AppendChild(last_minutes_datetime_xml);
			xmldr.AppendChild(last_minutes_xml);
			xmldr.AppendChild(last_minutes_min_xml);
			xmldr.AppendChild(last_minutes_max_xml);
			xmldr.AppendChild(last_hours_datetime_xml);
			xmldr.AppendChild(last_hours_xml);
			xmldr.AppendChild(last_hours_min_xml);
			xmldr.AppendChild(last_hours_max_xml);
			xmldr.AppendChild(last_days_datetime_xml);
			xmldr.AppendChild(last_days_xml);
			xmldr.AppendChild(last_days_min_xml);
			xmldr.AppendChild(last_days_max_xml);
			
			return xmldr;
		}
	    /// <summary>
	    /// Produces a data_record element with the same attributes whose content is a single text
	    /// node. Setting InnerText at the end replaces any children, including the appended
	    /// last_seconds element, with the minute, hour and day lists written one after another with
	    /// no separator between lists. Dates are formatted with DateTime.ToString and quoted
	    /// separators.
	    /// </summary>
	    public System.Xml.XmlElement getXMLOLD( System.Xml.XmlDocument xmldoc){
			
			StringBuilder audit_trail = new StringBuilder();
			XmlElement xmldr =xmldoc.CreateElement("","data_record","");
			
			
			
			
			xmldr.SetAttribute("id",this.relatedData.id.ToString());
			xmldr.SetAttribute("name",this.relatedData.name);
			if (this.relatedData.group!=""){
			
				xmldr.SetAttribute("group",this.relatedData.group);
				
			
			}
			if(this.relatedData.subgroup!=""){
				xmldr.SetAttribute("subgroup",this.relatedData.subgroup);
			
			}
			if(this.relatedData.unit!=Unit.none){
				xmldr.SetAttribute("unit",SomeEnum.UnitToString(this.relatedData.unit));
			
			}
			
			xmldr.SetAttribute("datetime",DateTime.Now.ToString("s"));
			
			
					
			
			XmlElement last_seconds_xml =xmldoc.CreateElement("","last_seconds","");
			XmlElement last_minutes_datetime_xml =xmldoc.CreateElement("","last_minutes_datetime","");
			XmlElement last_minutes_xml =xmldoc.CreateElement("","last_minutes","");
			XmlElement last_minutes_max_xml =xmldoc.CreateElement("","last_minutes_max","");
			XmlElement last_minutes_min_xml =xmldoc.CreateElement("","last_minutes_min","");
			XmlElement last_hours_datetime_xml =xmldoc.CreateElement("","last_hours_datetime","");
			XmlElement last_hours_xml =xmldoc.CreateElement("","last_hours","");
			XmlElement last_hours_max_xml =xmldoc.CreateElement("","last_hours_max","");
			XmlElement last_hours_min_xml =xmldoc.CreateElement("","last_hours_min","");
			XmlElement last_days_datetime_xml =xmldoc.CreateElement("","last_days_datetime","");
			XmlElement last_days_xml =xmldoc.CreateElement("","last_days","");
			XmlElement last_days_max_xml =xmldoc.CreateElement("","last_days_max","");
			XmlElement last_days_min_xml =xmldoc.CreateElement("","last_days_min","");
			
			
			
			StringBuilder outputString = null;
			StringBuilder outputString2 = null;
			StringBuilder outputString3 = null;
			StringBuilder outputString4 = null;
			
			
			float[] last_seconds_array = this.last_seconds.ToArray();
			DateTime[] last_minutes_datetime_array = this.last_minutes_datetime.ToArray();
			float[] last_minutes_array = this.last_minutes.ToArray();
			float[] last_minutes_max_array = this.last_minutes_max.ToArray();
			float[] last_minutes_min_array = this.last_minutes_min.ToArray();
			DateTime[] last_hours_datetime_array = this.last_hours_datetime.ToArray();
			float[] last_hours_array = this.last_hours.ToArray();
			float[] last_hours_max_array = this.last_hours_max.ToArray();
			float[] last_hours_min_array = this.last_hours_min.ToArray();
			DateTime[] last_days_datetime_array = this.last_days_datetime.ToArray();
			float[] last_days_array = this.last_days.ToArray();
			float[] last_days_max_array = this.last_days_max.ToArray();
			float[] last_days_min_array = this.last_days_min.ToArray();

			outputString2 = new StringBuilder();
			for (int i=0;i<last_seconds_array.Length;i++){

				outputString2.Append( last_seconds_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_seconds_array.Length>1){
				outputString2 = outputString2.Remove(outputString2.Length-1,1);
			}
			last_seconds_xml.InnerText = outputString2.ToString();
			xmldr.AppendChild(last_seconds_xml);
			
			outputString = new StringBuilder();
			outputString2 = new StringBuilder();
			outputString3 = new StringBuilder();
			outputString4 = new StringBuilder();
			
			
			
			for (int i=0;i<last_minutes_datetime_array.Length;i++){
				outputString.Append( last_minutes_datetime_array[i].ToString("yyyy'-'MM'-'dd'T'HH':'mm") + ";");
				
				
			}
			if (last_minutes_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			
			for (int i=0;i<last_minutes_array.Length;i++){
				
				outputString2.Append( last_minutes_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_minutes_array.Length>1){
				outputString2.Remove(outputString2.Length-1,1);
			}
			for (int i=0;i<last_minutes_min_array.Length;i++){
				
				outputString3.Append( last_minutes_min_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_minutes_min_array.Length>1){
				outputString3.Remove(outputString3.Length-1,1);
			}
			
			for (int i=0;i<last_minutes_max_array.Length;i++){
				
				outputString4.Append( last_minutes_max_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_minutes_max_array.Length>1){
				outputString4.Remove(outputString4.Length-1,1);
			}
			
			audit_trail.Append(outputString.ToString()) ;
			audit_trail.Append(outputString2.ToString()) ;
			audit_trail.Append(outputString3.ToString()) ;
			audit_trail.Append(outputString4.ToString()) ;

			
			outputString = new StringBuilder();
			outputString2 = new StringBuilder();
			outputString3 = new StringBuilder();
			outputString4 = new StringBuilder();
			
			for (int i=0;i<last_hours_datetime_array.Length;i++){
				
				outputString.Append( last_hours_datetime_array[i].ToString("yyyy'-'MM'-'dd'T'HH':00'") + ";");
			
			}
			if (last_hours_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			
			for (int i=0;i<last_hours_array.Length;i++){
				
				outputString2.Append( last_hours_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_hours_array.Length>1){
				outputString2.Remove(outputString2.Length-1,1);
			}
			for (int i=0;i<last_hours_min_array.Length;i++){
				
				outputString3.Append( last_hours_min_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_hours_min_array.Length>1){
				outputString3.Remove(outputString3.Length-1,1);
			}
			
			for (int i=0;i<last_hours_max_array.Length;i++){
				
				outputString4.Append( last_hours_max_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_hours_max_array.Length>1){
				outputString4.Remove(outputString4.Length-1,1);
			}
			
			audit_trail.Append(outputString.ToString()) ;
			audit_trail.Append(outputString2.ToString()) ;
			audit_trail.Append(outputString3.ToString()) ;
			audit_trail.Append(outputString4.ToString()) ;
			
			
			
			
			outputString = new StringBuilder();
			outputString2 = new StringBuilder();
			outputString3 = new StringBuilder();
			outputString4 = new StringBuilder();
			
			for (int i=0;i<last_days_datetime_array.Length;i++){
				
				outputString.Append( last_days_datetime_array[i].ToString("yyyy'-'MM'-'dd") + ";");
			
			}
			if (last_days_datetime_array.Length>0){
				outputString.Remove(outputString.Length-1,1);
			}
			
			for (int i=0;i<last_days_array.Length;i++){
				
				outputString2.Append( last_days_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_days_array.Length>1){
				outputString2.Remove(outputString2.Length-1,1);
			}
			for (int i=0;i<last_days_min_array.Length;i++){
				
				outputString3.Append( last_days_min_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_days_min_array.Length>1){
				outputString3.Remove(outputString3.Length-1,1);
			}
			
			for (int i=0;i<last_days_max_array.Length;i++){
				
				outputString4.Append( last_days_max_array[i].ToString("F2", MinenorStaticVars.theNumberFormat) + ";");
			
			}
			if (last_days_max_array.Length>1){
				outputString4 = outputString4.Remove(outputString4.Length-1,1);
			}
			
			audit_trail.Append(outputString.ToString()) ;
			audit_trail.Append(outputString2.ToString()) ;
			audit_trail.Append(outputString3.ToString()) ;
			audit_trail.Append(outputString4.ToString()) ;
			
			xmldr.InnerText = audit_trail.ToString();
			return xmldr;
		}
		
		/// <summary>
		/// Parses "integer.fraction" text by hand. The parts before and after the first '.' are
		/// each parsed with Int32.Parse, and a fraction of one, two or three digits is divided by
		/// 10, 100 or 1000. "12.34" gives 12 + 34/100 = 12.34, and "7" gives 7. Text without a '.'
		/// goes straight through Int32.Parse, so "1e3" throws FormatException.
		/// </summary>
		public float FastParseFloat(string temp){
			int CommaPOS =  temp.IndexOf('.');
			if (CommaPOS==-1){
				return Int32.Parse(temp);
			}else{
				float AfloatFast = Int32.Parse(temp.Substring(0,CommaPOS));
				
				
				string tempend =temp.Substring(CommaPOS+1);

				float AfloatFastReste=Int32.Parse(tempend);
				if (tempend.Length==1){
					AfloatFastReste/=10;
				}else if (tempend.Length==2){
					AfloatFastReste/=100;
				}else if (tempend.Length==3){
					AfloatFastReste/=1000;
				}

	
				float OutPutFloat=AfloatFast+AfloatFastReste;
				
				return OutPutFloat;
			
			}
		
		}
	
		
		/// <summary>
		/// Appends the values in each known child element of aNode to the matching queue without
		/// clearing first, so loading into a non-empty record extends it. Timestamps go through
		/// DateTime.Parse with the current culture, and floats through float.Parse with the shared
		/// number format. Empty float tokens are skipped, but an empty timestamp token throws
		/// FormatException. Unknown children and last_seconds are ignored, and nothing is trimmed
		/// or locked.
		/// </summary>
		public void LoadFromXML( System.Xml.XmlNode  aNode){
			
			foreach (System.Xml.XmlNode anode in aNode.ChildNodes){
				
				if ((anode.Name=="last_minutes_datetime")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						
						last_minutes_datetime.Enqueue(DateTime.Parse(astring[i]));
					}
					
				}else if ((anode.Name=="last_minutes")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_minutes.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_minutes_min")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_minutes_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_minutes_max")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_minutes_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_hours_datetime")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						
						last_hours_datetime.Enqueue(DateTime.Parse(astring[i]));
					}

				}else if ((anode.Name=="last_hours")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_hours.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_hours_min")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_hours_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}
					
				}else if ((anode.Name=="last_hours_max")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_hours_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_days_datetime")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						
						last_days_datetime.Enqueue(DateTime.Parse(astring[i]));
					}

				}else if ((anode.Name=="last_days")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_days.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}else if ((anode.Name=="last_days_min")&&(anode.InnerText!="")){
				    
					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_days_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}
				    
				  
					
				}else if ((anode.Name=="last_days_max")&&(anode.InnerText!="")){

					string[] astring=anode.InnerText.Split(new char[] {';'});

					for (int i=0;i<astring.Length;i++){
						if(astring[i]!="")
							last_days_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
					}

				}
				
			}
		
		}
		
		/// <summary>
		/// Reads a timestamp by the fixed character positions of "yyyy-MM-ddTHH:mm": year at 0–3,
		/// month at 5–6, day at 8–9, hour at 11–12 and minute at 14–15. The separators are not
		/// checked. Parts beyond the string's length keep the defaults set above, so a 10-character
		/// day string gets hour and minute 0. Seconds are always 0. A non-numeric field throws
		/// FormatException, and an impossible value makes the DateTime constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public DateTime ParseDateTimeOptimized(string astring){
		    int first = 1900;
		    int second = 1;
		    int third = 1;
		    int fourth = 0;
		    int fifth=0;
		    
		    if ( astring.Length >= 4 ) {
		        first = int.Parse( astring.Substring(0,4));
		    }
		    if ( astring.Length >= 7 ) {
		        second = int.Parse( astring.Substring(5,2));
		    }
		    if ( astring.Length >= 10 ) {
		        third = int.Parse( astring.Substring(8,2));
		    }
		    if ( astring.Length >= 13 ) {
		        fourth = int.Parse( astring.Substring(11,2));
		    }
		    if ( astring.Length >= 16 ) {
		        fifth = int.Parse( astring.Substring(14,2));
		    }
		    
		    return new DateTime( first,second,third,fourth,fifth,0);
		}
		/// <summary>
		/// Streams through the reader while holding the last_minutes lock. Each level's timestamp
		/// element clears that level's four queues and loads the timestamps; the value, minimum and
		/// maximum elements that follow then append. This depends on the order addXMLText and
		/// getXML write: a value element met before its timestamp element would be wiped by it.
		/// Reading continues until Read returns false, so matching elements of any later record
		/// left in the reader are loaded too. last_seconds is not read, and nothing is trimmed.
		/// </summary>
		public void LoadFromXML(System.Xml.XmlReader xmlReader)
		{
		    lock(last_minutes){
			while (xmlReader.Read())
			  {
			    // Only detect start elements.
			    if (xmlReader.NodeType == XmlNodeType.Element)
			    {

			      if ((xmlReader.Name == "last_minutes_datetime"))
			      {
			      	last_minutes_datetime.Clear();
					last_minutes.Clear();
					
					
					last_minutes_max.Clear();
					
					
					last_minutes_min.Clear();

					// ReadString returns the element's text content, or "" for an empty element.
					// In the empty case the parsing below is skipped and the level stays cleared.
					string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
			      		string[] astring=temp.Split(new char[] {';'});
		
			
						for (int i=0;i<astring.Length;i++){
							// Uses ParseDateTimeOptimized rather than DateTime.Parse, so each
							// token must follow the fixed-position layout written by the Fast
							// formatters.
							DateTime adatetime  = ParseDateTimeOptimized(astring[i]);
							last_minutes_datetime.Enqueue(adatetime);
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_minutes")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_minutes.Enqueue(float.Parse(astring[i],MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_minutes_min")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
				
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_minutes_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_minutes_max")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_minutes_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_hours_datetime")
			      {
			      	last_hours_datetime.Clear();
					last_hours.Clear();
					
					
					last_hours_max.Clear();
					
					
					last_hours_min.Clear();
					string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							DateTime adatetime  = ParseDateTimeOptimized(astring[i]);
							
							last_hours_datetime.Enqueue(adatetime);
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_hours")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_hours.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_hours_min")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
				
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_hours_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_hours_max")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_hours_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_days_datetime")
			      {
			      	last_days_datetime.Clear();
					last_days.Clear();
					
					
					last_days_max.Clear();
					
					
					last_days_min.Clear();
					string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							DateTime adatetime  = ParseDateTimeOptimized(astring[i]);
								
							last_days_datetime.Enqueue(adatetime);
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_days")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
			
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_days.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_days_min")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_days_min.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			      else if (xmlReader.Name == "last_days_max")
			      {
			        string temp = xmlReader.ReadString();
			      	if (temp!= "")
			      	{
						string[] astring=temp.Split(new char[] {';'});
						for (int i=0;i<astring.Length;i++){
							if(astring[i]!="")
								last_days_max.Enqueue(float.Parse(astring[i], MinenorStaticVars.theNumberFormat));
						}
			      	}
			      }
			    }
			  }
			}
		}	
	}
}
