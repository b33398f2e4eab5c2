/*
 * Holds seven string values, each fetched once by integer key from StringResources.JfHSIkjYvq.
 */
namespace StringConstants
{
    internal static class ConstantStrings
    {
        internal static readonly object StringConstant3562;
        internal static readonly object StringConstant3570;
        internal static readonly object StringConstant3578;
        internal static readonly object StringConstant3584;
        internal static readonly object StringConstant3592;
        internal static readonly object StringConstant3600;
        internal static readonly object StringConstant3606;

        /// <summary>
        /// Runs once before any field is first read. Each field's numeric suffix is its key in
        /// decimal, so key 0xdea fills StringConstant3562. The fields are typed object, so readers
        /// must cast them.
        /// </summary>
        static ConstantStrings()
        {
            StringConstant3562 = StringResources.StringResources.JfHSIkjYvq(0xdea);
            StringConstant3570 = StringResources.StringResources.JfHSIkjYvq(0xdf2);
            StringConstant3578 = StringResources.StringResources.JfHSIkjYvq(0xdfa);
            StringConstant3584 = StringResources.StringResources.JfHSIkjYvq(0xe00);
            StringConstant3592 = StringResources.StringResources.JfHSIkjYvq(0xe08);
            StringConstant3600 = StringResources.StringResources.JfHSIkjYvq(0xe10);
            StringConstant3606 = StringResources.StringResources.JfHSIkjYvq(0xe16);
        }
    }
}
