using System;
using System.Collections.Generic;
using System.Threading;
using ALVATRO.ToolPattern.Logging.Performance.Snapshot;

namespace ALVATRO.ToolPattern.Logging.Performance.Data
{
	/// <summary>
	/// Представляет Данные логирования производительности
	/// </summary>
	internal class PerformanceLog
	{
		readonly Dictionary<string, PerformanceLogRecord> records = new Dictionary<string, PerformanceLogRecord>();
		readonly Dictionary<int, long> counters = new Dictionary<int, long>();
		/// <summary>
		/// A spin lock guards only the dictionaries; record fields are updated after it is
		/// released.
		/// </summary>
		readonly Lock lockObj = new Lock();

		/// <summary>
		/// Добавление записи 
		/// </summary>
		public void AddSample(PerformanceSample sample)
		{
			string key = GenerateKey(sample);
			
			lockObj.Enter();
			PerformanceLogRecord record;
			if (!records.ContainsKey(key))
			{
				record = new PerformanceLogRecord(sample);
				records.Add(key, record);
			}
			else
			{
				record = records[key];
			}
            // A thread's counter is added the first time that thread adds any sample.
            if (!counters.ContainsKey(sample.ThreadId))
			    counters.Add(sample.ThreadId, 0);
			lockObj.Exit();

			// Runs outside the lock, so two threads updating the same record can lose changes.
			FillRecordData(sample, record);
		}

        private void FillRecordData(PerformanceSample sample, PerformanceLogRecord record)
        {
            record.CallCount++;

            switch (sample.LoggingPoint)
            {
                case LoggingPoint.Enter:
                    lockObj.Enter();
                    counters[sample.ThreadId] = sample.Timestamp;
                    lockObj.Exit();
                    break;

                case LoggingPoint.BeforeCall:
                case LoggingPoint.AfterCall:
                case LoggingPoint.BeforeNew:
                case LoggingPoint.AfterNew:
                case LoggingPoint.Exit:
                    // Elapsed time since the thread's last Enter timestamp, divided by Frequency
                    // to give seconds.
                    lockObj.Enter();
                    long start = counters[sample.ThreadId];
                    lockObj.Exit();
                    double cntr = (sample.Timestamp - start) / PerformanceLogger.Frequency;
                    record.TimeAverage = (record.TimeAverage == 0) ?
                                        cntr : (record.TimeAverage / 2) + (cntr / 2);
                    if (record.TimeMax < cntr)
                        record.TimeMax = cntr;
                    break;
            }

            record.MemoryAverage = (record.MemoryAverage == 0) ?
                                    sample.Memory : (record.MemoryAverage >> 1) + (sample.Memory >> 1);
            if (record.MemoryMax < sample.Memory)
                record.MemoryMax = sample.Memory;
        }

		/// <summary>
		/// Экспорт записей в снимок
		/// </summary>
		public void FillSnapshot(PerformanceSnapshot snapshot)
		{
			lockObj.Enter();
			PerformanceLogRecord[] copy = new PerformanceLogRecord[records.Count];
			Dictionary<string, PerformanceLogRecord>.ValueCollection.Enumerator enumerator = records.Values.GetEnumerator();
			for (int i = 0; i < copy.Length; i++)
			{
				enumerator.MoveNext();
				// Clones are taken under the lock so the snapshot is not torn by further
				// additions.
				copy[i] = enumerator.Current.Clone();
			}
			lockObj.Exit();

			snapshot.SetRecords(copy);
		}

		/// <summary>
		/// Очистка данных
		/// </summary>
		public void Clear()
		{
			lockObj.Enter();
			// Thread counters are kept across a clear; only the records are dropped.
			records.Clear();
			lockObj.Exit();
		}

        /// <summary>
        /// Генерация ключа для данной записи (каждый ключ должен быть уникалей для записи в логе)
        /// </summary>
        /// <param name="sample">Запись</param>
        /// <returns>Сгенерированный ключ</returns>
		private static string GenerateKey(PerformanceSample sample)
		{
			// Target name and logging point are part of the key, so each one gets its own record.
			return string.Format("{0},{1},{2},{3},{4}", sample.ModuleName, sample.TypeName, sample.MethodName, sample.TargetName, sample.LoggingPoint);
		}
        
        // Для блокировки нужна независимость от других потоков - поэтому рекомендуется использовать Interlocked операции
        // На случай если что-то пойдет не так (из-за ошибок в Windows, в .Net),
        // работает таймаут - передается управление планировщику или процессору
        private class Lock
        {
			int lockCount;

			/// <summary>
			/// Блокировка
			/// </summary>
			public void Enter()
			{
				// Fast path: takes the lock straight away if it is free.
				if (Interlocked.CompareExchange(ref lockCount, 1, 0) == 0) return;

				int processorCount = Environment.ProcessorCount;
				int spinCount = 0;
				while (true)
				{
					// Spins only on machines with more than one processor, then yields with
					// Sleep(0), then sleeps with Sleep(1) after 15 tries.
					if ((spinCount < 10) && (processorCount > 1))
						Thread.SpinWait(20 * (spinCount + 1));
					else if (spinCount < 15)
						Thread.Sleep(0);
					else
						Thread.Sleep(1);

					// A plain read first avoids an interlocked operation while the lock is held.
					if (lockCount == 0)
						if (Interlocked.CompareExchange(ref lockCount, 1, 0) == 0) return;

					spinCount++;
				}
			}

			/// <summary>
			/// Освобождение
			/// </summary>
			public void Exit()
			{
				// No ownership check; any thread can release the lock.
				lockCount = 0;
			}
		}
    }
}
