using System.Collections.Generic;

/// <summary>
/// A font program interpreter: the numbers read so far and the statement being read.
/// </summary>
internal interface IInterpreter
{
    Stack<double> OperandStack { get; set; }

    ColorEntry CurrentHintState { get; set; }
}
