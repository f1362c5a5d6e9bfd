using System;

namespace ALVATRO.ToolPattern.Logging.Performance.Data
{
    /// <summary>
    /// Данные о логируемом вызове (запись в логе)
    /// </summary>
    public class PerformanceLogRecord : IComparable<PerformanceLogRecord>
    {
        /// <summary>
        /// Имя модуля
        /// </summary>
        public string ModuleName { get; private set; }

        /// <summary>
        /// Имя типа
        /// </summary>
        public string TypeName { get; private set; }
        
        /// <summary>
        /// Имя метода
        /// </summary>
        public string MethodName { get; private set; }

        /// <summary>
        /// Имя или id объекта на котором был вызван метод
        /// </summary>
        public string TargetName { get; set; }

		/// <summary>
		/// Точка логирования (перед вызовом, после вызова)
		/// </summary>
        public LoggingPoint LoggingPoint { get; private set; }

        /// <summary>
        /// Суммарное количество вызовов
        /// </summary>
        public long CallCount { get; internal set; }

        /// <summary>
        /// Среднее время вызова
        /// </summary>
        public double TimeAverage { get; internal set; }

        /// <summary>
        /// Максимальное время вызова
        /// </summary>
        public double TimeMax { get; internal set; }

        /// <summary>
        /// Среднее потребление памяти (-1 если не отмечено или нет данных)
        /// </summary>
        public long MemoryAverage { get; internal set; }

        /// <summary>
        /// Максимальное потребление памяти (-1 если не отмечено или нет данных)
        /// </summary>
        public long MemoryMax { get; internal set; }

		/// <summary>
		/// Приватный конструктор
		/// </summary>
		private PerformanceLogRecord()
        {
        }

		/// <summary>
		/// Создание записи
		/// </summary>
		/// <param name="sample"></param>
		internal PerformanceLogRecord(PerformanceSample sample)
        {
            // Null names become empty strings so CompareTo can compare them without null checks.
            ModuleName = sample.ModuleName ?? string.Empty;
            TypeName = sample.TypeName ?? string.Empty;
            MethodName = sample.MethodName ?? string.Empty;
            TargetName = sample.TargetName ?? string.Empty;
            LoggingPoint = sample.LoggingPoint;
        }

        /// <summary>
        /// Клонирование записи
        /// </summary>
        /// <returns></returns>
		internal PerformanceLogRecord Clone()
        {
            return new PerformanceLogRecord
            {
                ModuleName = ModuleName,
                TypeName = TypeName,
                MethodName = MethodName,
                TargetName = TargetName,
                LoggingPoint = LoggingPoint,
                CallCount = CallCount,
                TimeAverage = TimeAverage,
                TimeMax = TimeMax,
                MemoryAverage = MemoryAverage,
                MemoryMax = MemoryMax,
            };
        }

        /// <summary>
        /// Реализация интрефейса <see cref="IComparable{T}"/>
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(PerformanceLogRecord other)
        {
            int res = ModuleName.CompareTo(other.ModuleName);
            if (res != 0)
                return res;

            res = TypeName.CompareTo(other.TypeName);
            if (res != 0)
                return res;

            res = MethodName.CompareTo(other.MethodName);
            if (res != 0)
                return res;

            res = TargetName.CompareTo(other.TargetName);
            if (res != 0)
                return res;

            // Orders records by module, type, method and target name, then by logging point.
            return (int)LoggingPoint - (int)other.LoggingPoint;
        }
    }
}
