namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    ///   枚举翻译器，将枚举翻译为别的类型值
    /// </summary>
    /// <typeparam name="TEnum">枚举对象</typeparam>
    /// <typeparam name="TValue">值类型</typeparam>
    public interface IEnumTranslator<TEnum, TValue>
    {
        /// <summary>
        ///   将枚举值翻译为其它值
        /// </summary>
        /// <param name="enumValue">枚举对象</param>
        /// <returns>枚举翻译值</returns>
        TValue GetValue(TEnum enumValue);
    }
}
