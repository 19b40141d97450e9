using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// A value that can be used to determine the current command of the progress bar process (of the SetProgressValue delegate).
    /// </summary>
    public enum ProgressCommand
    {
        /// <summary>
        /// No command.
        /// </summary>
        cmdNone = 0,

        /// <summary>
        /// Parameter change command.
        /// </summary>       
        cmdParamChanged = 1,
	
        /// <summary>
        /// Termination command.
        /// </summary>     
        cmdTerminateThread = 2
    }

    /// <summary>
    /// A delegate that sets the progress bar value.
    /// </summary>
    /// <param name="pValue">The position to assign to the Value property.</param>
    /// <param name="maxValue">Assigns the value to the maximum range of the progress bar.</param>
    public delegate void SetProgressValue(int pValue, int maxValue);

    /// <summary>
    /// A delegate that sends the progress bar handle to the calling process.
    /// </summary>
    public delegate void ProgressMethod(ProgressValueArgs e);

    /// <summary>
    /// A delegate that sends the progress bar handle to the calling process and returns a value.
    /// </summary>
    public delegate object ProgressMethodRet(ProgressValueArgs e);

    /// <summary>
    /// Sequential layout keeps the fields in declared order when the struct is marshalled, so
    /// reordering them changes the native layout. Text is marshalled as a fixed inline buffer of 60
    /// characters that includes the terminator, so a longer title is cut off. Equality is not
    /// overridden, so comparisons use the default value-type equality.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct ProgressValueParams
    {
        /// <summary>
        /// Contains the progress bar title.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]        
        public string Text;

        /// <summary>
        /// The maximum value of the task bar.
        /// </summary>
        public int MaxValue;

        /// <summary>
        /// The position to assign to the Value property.
        /// </summary>               
        public int Position;
    }
}
