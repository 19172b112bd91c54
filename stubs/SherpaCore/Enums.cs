// Stand-in for the outside SherpaCore library (the designer's model): the enums that src/ uses.
// The code spells some values in several ways; those spellings are one value each.
namespace SherpaCore.Models
{
    /// <summary>
    /// Level of a log message.
    /// </summary>
    public enum MsgLevelEm
    {
        Info,
        Information = Info,
        Attention,
        Warning,
        Warn = Warning,
        WARNING = Warning,
        warning = Warning,
        Error,
        Critical,
    }

    /// <summary>
    /// Phase of the conversion that a log message comes from.
    /// </summary>
    public enum StageEm
    {
        Unknow,
        Source,
        Transform,
        Transformation = Transform,
        Convert,
        ConvertRule,
        CONVERSION_RULE_ACTIVITY,
        Algorithm,
        Binding,
        Linking,
        Arrangement,
        Target,
        DESIGNER,
        System,
        Error,
        Other,
    }

    /// <summary>
    /// Direction of a page variable.
    /// </summary>
    public enum ParamDirectionEm
    {
        None,
        Input,
        In = Input,
        IN = Input,
        Output,
        Out = Output,
        OUT = Output,
    }

    /// <summary>
    /// Language of code in a process and of the code blocks.
    /// </summary>
    public enum ExpressionLangEm
    {
        CSharp,
        cs = CSharp,
        C_Sharp = CSharp,
        VisualBasic,
        vb = VisualBasic,
        VB = VisualBasic,
        VBScript,
    }

    /// <summary>
    /// Direction of an argument of a ProcessContainer call.
    /// </summary>
    public enum ProcessArgumentDirectionEm
    {
        In,
        Out,
    }

    /// <summary>
    /// Type of the exception a Throw block raises.
    /// </summary>
    public enum ExceptionTypeEm
    {
        Process,
    }
}
