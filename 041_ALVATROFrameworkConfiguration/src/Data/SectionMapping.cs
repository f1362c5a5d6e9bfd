/*
 * Pairs a configuration section with the name of its file and gives the pair value equality, with
 * a hash code consistent with that equality and matching == and != operators.
 */
namespace ALVATRO.Framework.Configuration.Data
{
    using System.Configuration;

    /// <summary>
    /// 封装了配置区和配置文件名称的信息
    /// </summary>
    public class SectionMapping
    {
        /// <summary>
        /// 初始化 <see cref="SectionMapping"/> 实例
        /// </summary>
        /// <param name="section">配置区名称</param>
        /// <param name="fileName">配置文件名</param>
        public SectionMapping(ConfigurationSection section, string fileName)
        {
            Section = section;
            // A null name is stored as an empty string, so mappings built with null and with ""
            // compare equal.
            FileName = fileName ?? string.Empty;
        }

        /// <summary>
        ///获取或设置配置区
        /// </summary>
        public ConfigurationSection Section { get; private set; }

        /// <summary>
        /// 获取或设置配置文件全名
        /// </summary>
        public string FileName { get; private set; }

        public bool Equals(SectionMapping obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The section is compared through its own Equals, and the file name by ordinal string
            // equality.
            return Equals(obj.Section, Section) && Equals(obj.FileName, FileName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so an instance of a derived type never equals a
            // SectionMapping here.
            if (obj.GetType() != typeof(SectionMapping)) return false;
            return Equals((SectionMapping)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (sectionHash * 397) ^ nameHash.
            // With hashes 1 and 5 that gives 397 ^ 5 = 392.
            return (Section != null ? Section.GetHashCode() : 0) * 397 ^ (FileName != null ? FileName.GetHashCode() : 0);
        }

        public static bool operator ==(SectionMapping left, SectionMapping right)
        {
            // A null on the left is equal only to a null on the right.
            if (!ReferenceEquals(left, null)) return left.Equals(right);
            return ReferenceEquals(right, null);
        }

        public static bool operator !=(SectionMapping left, SectionMapping right)
        {
            return !(left == right);
        }
    }
}
