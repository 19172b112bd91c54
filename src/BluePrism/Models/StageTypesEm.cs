#nullable enable
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// Supported types/shapes of stage in a process/code
    /// </summary>
    public enum StageTypesEm
    {
        /// <summary>
        /// this should never be used, it is a marker to make sure null or partial deserialization gets picked up and an invalid type.
        /// </summary>
        Undefined = 0x0001,
        /// <summary>
        /// Named Action
        /// </summary>
        Action = 0x0002,
        /// <summary>
        /// Named Decision
        /// </summary>
        Decision = 0x0004,
        /// <summary>
        /// Name Calculation
        /// </summary>
        Calculation = 0x0008,
        /// <summary>
        /// Name Data
        /// </summary>
        Data = 0x0010,
        /// <summary>
        /// Name Collection
        /// </summary>
        Collection = 0x0020,
        /// <summary>
        /// Name Note Process
        /// </summary>
        Process = 0x0040,  // used to be Process Note but its really not a note.
        /// <summary>
        /// Named visual blue sub sheet
        /// </summary>
        SubSheet = 0x0080,
        /// <summary>
        /// this is how we are representing run time resources to app
        /// </summary>
        ProcessInfo = 0x0100,
        /// <summary>
        /// this is how we are representing run time resources to app
        /// </summary>
        SubSheetInfo = 0x0200,
        /// <summary>
        /// Process Start symbol
        /// </summary>
        Start = 0x0400,
        /// <summary>
        /// Process End Symbol
        /// </summary>
        End = 0x0800,
        /// <summary>
        /// HIdden behind graphitcs
        /// </summary>
        Anchor = 0x1000,
        /// <summary>
        /// Blue Note
        /// </summary>
        Note = 0x2000,
        /// <summary>
        /// Loop Start symbol
        /// </summary>
        LoopStart = 0x4000,
        /// <summary>
        /// Loop End Symbol
        /// </summary>
        LoopEnd = 0x8000,
        /// <summary>
        /// Unnamed core data object read stage
        /// </summary>
        Read = 0x10000,
        /// <summary>
        /// Unnamed data object write to core or object
        /// </summary>
        Write = 0x20000,
        /// <summary>
        /// Unnamed runs ext app provided factory method after setting items in its out params
        /// </summary>
        Navigate = 0x40000,
        /// <summary>
        /// unnamed code stage
        /// </summary>
        Code = 0x80000,

        /// <summary>
        /// Start Marker for Visual Blue Drag/Drop Options
        /// </summary>
        ChoiceStart = 0x100000,
        /// <summary>
        /// End Marker for Visual Blue Drag/Drop Options
        /// </summary>
        ChoiceEnd   = 0x200000,
        /// <summary>
        /// Start Marker for Visual Blue Wait
        /// </summary>
        WaitStart = 0x400000,
        /// <summary>
        /// End Marker for Visual Blue Wait
        /// </summary>
        WaitEnd = 0x800000,

        /// <summary>
        /// Alert Used in unhandled exception
        /// </summary>
        Alert = 0x1000000,

        /// <summary>
        /// Unhanded Exception 
        /// </summary>
        Exception = 0x2000000,
        /// <summary>
        /// Recover Sheet for Uhandled Exceptions
        /// </summary>
        Recover = 0x4000000,
        /// <summary>
        /// Resume Sheeet for unhanded exceptions
        /// </summary>
        Resume = 0x8000000,

        /// <summary>
        /// Visual Block
        /// </summary>
        Block = 0x10000000,

        /// <summary>
        /// Multiple result bluecode Calculation
        /// </summary>
        MultipleCalculation = 0x20000000,

        /// <summary>
        /// named resource skill stage
        /// </summary>
        Skill = 0x40000000,

        /// <summary>
        /// Tries or Catches
        /// </summary>
        SherpaTryCatchContainer = unchecked((int)0x44444444),

        /// <summary>
        /// Aborts
        /// </summary>
        SherpaAbortContainer = unchecked((int)0x55555555),

        /// <summary>
        /// Entrance for Tries or Catches
        /// Is part of the SherpaTryContainer or SherpaAbortContainer
        /// </summary>
        TryCatchEntrance = unchecked((int)0x66666666),

        /// <summary>
        /// Represents an input stage
        /// </summary>
        Input = 0x0003

    }
}
