internal sealed partial class HintInterpreter {
    /// <summary>
    /// Holds the stack, storage, vectors, reference points, loop count and rounding settings; an
    /// interpreter started by Call receives this same object, so whatever a called function changes
    /// stays visible to its caller.
    /// </summary>
    internal ExecutionState State;
    private InstructionStream instructions;
    /// <summary>
    /// Index of the next byte to read. Run and every handler that reads inline data advance it, so
    /// each handler must leave it just past its own operands.
    /// </summary>
    private int position;
    private LayerItem layer;
    private FontFace fontFace;
    public HintInterpreter(byte[] code, FontFace face) : this(new InstructionStream(code), face) {
    }
    public HintInterpreter(InstructionStream stream, FontFace face) : this(stream, face, new ExecutionState()) {
    }
    /// <summary>
    /// Each interpreter gets its own empty table; FunctionDefinition adds bodies here, while Call
    /// looks functions up through the font face instead.
    /// </summary>
    private FunctionTable functionTable = new FunctionTable();
    /// <summary>
    /// Main constructor: the stream supplies the bytes and their start and end bounds, the face
    /// supplies table lookups, and the state is kept by reference rather than copied.
    /// </summary>
    public HintInterpreter(InstructionStream stream, FontFace face, ExecutionState state) {
        instructions = stream;
        fontFace = face;
        State = state;
    }
    /// <summary>
    /// Builds the stream from the instructions held by the item's source buffer and keeps the item.
    /// </summary>
    public HintInterpreter(LayerItem item, FontFace face, ExecutionState state) : this(new InstructionStream(((AccumulatorBuffer)(object)item.GetSource()).Instructions), face, state) {
        layer = item;
    }
    internal FunctionTable GetFunctionTable() {
        return functionTable;
    }
    /// <summary>
    /// Decodes one opcode byte at a time from the stream's start offset and dispatches it to its
    /// handler. A HintingException thrown at any depth ends this run quietly and leaves State as it
    /// was at that point. Any other exception propagates to the caller.
    /// </summary>
    public void Run() {
        try {
            position = instructions.GetStart();
            // The end offset is inclusive: the byte at GetEnd() is still executed.
            while (position <= instructions.GetEnd()) {
                Opcode opcode = (Opcode)instructions[position++];
                switch (opcode) {
                case Opcode.SetProjectionVectorFromStack:
                    SetProjectionVectorFromStack();
                    break;
                case Opcode.GetProjectionVector:
                    GetProjectionVector();
                    break;
                case Opcode.MeasureDistance0:
                    MeasureDistance(0);
                    break;
                case Opcode.MeasureDistance1:
                    MeasureDistance(1);
                    break;
                case Opcode.SetFreedomVectorToProjection:
                    SetFreedomVectorToProjection();
                    break;
                case Opcode.SetReferencePoint0:
                    SetReferencePoint0();
                    break;
                case Opcode.SetReferencePoint1:
                    SetReferencePoint1();
                    break;
                case Opcode.SetReferencePoint2:
                    SetReferencePoint2();
                    break;
                case Opcode.AlignToReferencePoint:
                    AlignToReferencePoint();
                    break;
                case Opcode.Roll:
                    Roll();
                    break;
                case Opcode.Negate:
                    Negate();
                    break;
                case Opcode.InterpolatePoint:
                    InterpolatePoints();
                    break;
                case Opcode.InterpolateUntouchedY:
                    InterpolateUntouched(0);
                    break;
                case Opcode.InterpolateUntouchedX:
                    InterpolateUntouched(1);
                    break;
                case Opcode.RoundToGrid:
                    RoundToGrid();
                    break;
                case Opcode.MoveIndirectAbsolutePoint0:
                    MoveIndirectAbsolutePoint(0);
                    break;
                case Opcode.MoveIndirectAbsolutePoint1:
                    MoveIndirectAbsolutePoint(1);
                    break;
                case Opcode.CopyIndex:
                    CopyIndex();
                    break;
                case Opcode.SetVectorsToYAxis:
                    SetVectorsToAxis(0);
                    break;
                case Opcode.SetVectorsToXAxis:
                    SetVectorsToAxis(1);
                    break;
                case Opcode.SetProjectionVectorPerpendicular:
                    SetProjectionVectorToLine(0);
                    break;
                case Opcode.SetProjectionVectorParallel:
                    SetProjectionVectorToLine(1);
                    break;
                case Opcode.Swap:
                    Swap();
                    break;
                case Opcode.WriteControlValueTablePixels:
                    WriteControlValuePixels();
                    break;
                case Opcode.Round1:
                    Round(0);
                    break;
                case Opcode.Round2:
                    Round(1);
                    break;
                case Opcode.Round3:
                    Round(2);
                    break;
                case Opcode.Round4:
                    Round(3);
                    break;
                case Opcode.WriteControlValueFunits:
                    WriteControlValueFunits();
                    break;
                case Opcode.FunctionDefinition:
                    FunctionDefinition();
                    break;
                // EndFunction stops this run at once, even if bytes remain. That is how a function
                // started by Call returns control to the caller's Run loop.
                case Opcode.EndFunction:
                    EndFunction();
                    return;
                case Opcode.PushNBytes:
                    PushNBytes();
                    break;
                case Opcode.PushNWords:
                    PushNWords();
                    break;
                case Opcode.WriteStore:
                    WriteStore();
                    break;
                case Opcode.ReadStore:
                    ReadStore();
                    break;
                case Opcode.MeasurePixelsPerEm:
                    MeasurePixelsPerEm();
                    break;
                case Opcode.LessThan:
                    LessThan();
                    break;
                case Opcode.LessThanOrEqual:
                    LessThanOrEqual();
                    break;
                case Opcode.GreaterThan:
                    GreaterThan();
                    break;
                case Opcode.GreaterThanOrEqual:
                    GreaterThanOrEqual();
                    break;
                case Opcode.Equal:
                    Equal();
                    break;
                case Opcode.NotEqual:
                    NotEqual();
                    break;
                case Opcode.If:
                    If();
                    break;
                case Opcode.Else:
                    Else();
                    break;
                case Opcode.EndIf:
                    EndIf();
                    break;
                case Opcode.ScanType:
                    SetScanType();
                    break;
                case Opcode.ScanControl:
                    SetScanControl();
                    break;
                case Opcode.Divide:
                    Divide();
                    break;
                case Opcode.Multiply:
                    Multiply();
                    break;
                case Opcode.Add:
                    Add();
                    break;
                case Opcode.Subtract:
                    Subtract();
                    break;
                case Opcode.Absolute:
                    Absolute();
                    break;
                case Opcode.SetControlValueTableCutIn:
                    SetControlValueCutIn();
                    break;
                case Opcode.ReadControlValueTable:
                    ReadControlValue();
                    break;
                case Opcode.SetCoordinateFromStack:
                    SetCoordinateFromStack();
                    break;
                case Opcode.Duplicate:
                    Duplicate();
                    break;
                case Opcode.Odd:
                    Odd();
                    break;
                case Opcode.Even:
                    Even();
                    break;
                case Opcode.Pop:
                    Pop();
                    break;
                case Opcode.Call:
                    Call();
                    break;
                case Opcode.MoveDirectAbsolutePoint0:
                    MoveDirectAbsolutePoint(0);
                    break;
                case Opcode.MoveDirectAbsolutePoint1:
                    MoveDirectAbsolutePoint(1);
                    break;
                case Opcode.MoveStackIndirectRelativePoint0:
                    MoveStackIndirectRelativePoint(0);
                    break;
                case Opcode.MoveStackIndirectRelativePoint1:
                    MoveStackIndirectRelativePoint(1);
                    break;
                // Opcodes that occupy a contiguous range are decoded by their offset from the
                // first member, so the range order in Opcode must stay unbroken. For example,
                // PushByte2 (178) gives 178 − 176 = 2, so three bytes are pushed.
                default:
                    if (opcode >= Opcode.PushByte0 && opcode <= Opcode.PushByte7) {
                        PushBytes(opcode - Opcode.PushByte0);
                    } else if (opcode >= Opcode.PushWord0 && opcode <= Opcode.PushWord7) {
                        PushWords(opcode - Opcode.PushWord0);
                    } else if (opcode >= Opcode.MoveDirectRelativePoint0 && opcode <= Opcode.MoveDirectRelativePoint31) {
                        MoveDirectRelativePoint(opcode - Opcode.MoveDirectRelativePoint0);
                    } else if (opcode >= Opcode.MoveIndirectRelativePoint0) {
                        MoveIndirectRelativePoint(opcode - Opcode.MoveIndirectRelativePoint0);
                    } else {
                        // NotSupportedException is not a HintingException, so it escapes Run's
                        // catch and reaches the caller.
                        throw new System.NotSupportedException(string.Format(StringTable.Lookup(-823275916), opcode));
                    }
                    break;
                }
            }
        } catch (HintingException) {
        }
    }
    public void NoOp() {
    }
    /// <summary>
    /// Pops a function number and runs that body in a new interpreter that shares State. If the
    /// lookup yields null, the number is consumed and nothing runs.
    /// </summary>
    private void Call() {
        // Throws InsufficientExecutionStackException when the thread stack is close to full, which
        // bounds deep or recursive chains of calls.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        int index = (int)State.Stack.Pop();
        InstructionStream function = fontFace.File().Hinting().GetFunctionTable()[index];
        if (function != null) {
            HintInterpreter interpreter = new HintInterpreter(function, fontFace, State);
            interpreter.Run();
        }
    }
    /// <summary>
    /// The value is on top and the location lies under it, so the value is popped first.
    /// </summary>
    private void WriteStore() {
        int value = (int)State.Stack.Pop();
        int location = (int)State.Stack.Pop();
        State.Storage[location] = value;
    }
    private void ReadStore() {
        int location = (int)State.Stack.Pop();
        State.Stack.Push(State.Storage[location]);
    }
    private void MeasurePixelsPerEm() {
        State.Stack.Push((int)fontFace.File().Head().UnitsPerEm());
    }
    /// <summary>
    /// Each comparison pops the right operand first, then the left, and truncates both to int
    /// before comparing. It pushes 1 for true and 0 for false. For example, 1.9 &lt; 1 compares 1
    /// &lt; 1 and pushes 0.
    /// </summary>
    private void LessThan() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() < right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void LessThanOrEqual() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() <= right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void GreaterThan() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() > right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void GreaterThanOrEqual() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() >= right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void Equal() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() == right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void NotEqual() {
        int right = (int)State.Stack.Pop();
        if ((int)State.Stack.Pop() != right) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    /// <summary>
    /// Pops a condition. If it is nonzero, execution simply continues, and a later Else skips the
    /// false branch. If it is zero, instructions are skipped with a nesting depth until the
    /// matching Else (execution resumes after it) or the matching EndIf. For example, IF IF EIF
    /// ELSE: the depth goes 1, 2, 1, and the Else at depth 1 ends the skip.
    /// </summary>
    private void If() {
        int depth = 0;
        if ((int)State.Stack.Pop() == 0) {
            depth++;
            bool found = false;
            while (position <= instructions.GetEnd() && !found) {
                Opcode opcode;
                SkipInstruction(instructions, out opcode);
                switch (opcode) {
                case Opcode.If:
                    depth++;
                    break;
                case Opcode.Else:
                    // Only an Else that belongs to this If (depth 1) stops the skip. An Else
                    // inside a nested block is passed over.
                    if (depth == 1) {
                        found = true;
                    }
                    break;
                case Opcode.EndIf:
                    depth--;
                    if (depth == 0) {
                        found = true;
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Reached only when the true branch of an If has run. Skips forward to the matching EndIf,
    /// counting nested Ifs so that an inner EndIf does not end the skip early.
    /// </summary>
    private void Else() {
        int depth = 1;
        bool found = false;
        while (position <= instructions.GetEnd() && !found) {
            Opcode opcode;
            SkipInstruction(instructions, out opcode);
            switch (opcode) {
            case Opcode.If:
                depth++;
                break;
            case Opcode.EndIf:
                depth--;
                if (depth == 0) {
                    found = true;
                }
                break;
            }
        }
    }
    /// <summary>
    /// EndIf needs no work here, because If and Else already position execution past it when
    /// skipping.
    /// </summary>
    private void EndIf() {
    }
    /// <summary>
    /// Pops the function number, then scans without executing up to EndFunction and records the
    /// byte range. Run then resumes after the EndFunction, so the body does not run while it is
    /// being defined. If the stream ends before EndFunction, nothing is recorded.
    /// </summary>
    private void FunctionDefinition() {
        int functionNumber = (int)State.Stack.Pop();
        int start = position;
        int end = start;
        bool done = false;
        while (position <= instructions.GetEnd() && !done) {
            Opcode opcode;
            SkipInstruction(instructions, out opcode);
            switch (opcode) {
            case Opcode.FunctionDefinition:
            case Opcode.InstructionDefinition:
                // A nested definition raises HintingException, which ends the whole enclosing Run.
                throw new HintingException();
            case Opcode.EndFunction:
                // At this point end still holds the offset from before this step, which is the
                // offset of the EndFunction byte itself. For an empty body, end equals start.
                GetFunctionTable().Add(functionNumber, new InstructionStream(instructions.GetBytes(), start, end));
                done = true;
                break;
            }
            end = position;
        }
    }
    /// <summary>
    /// Advances position past one instruction and its inline data without executing it, and reports
    /// the opcode. If, Else and FunctionDefinition use it to walk over code.
    /// </summary>
    private void SkipInstruction(InstructionStream stream, out Opcode opcode) {
        opcode = (Opcode)stream[position++];
        switch (opcode) {
        case Opcode.PushNBytes:
            byte byteCount = instructions[position++];
            position += byteCount;
            return;
        case Opcode.PushNWords:
            byte wordCount = instructions[position++];
            position += wordCount * 2;
            return;
        }
        if (opcode >= Opcode.PushByte0 && opcode <= Opcode.PushByte7) {
            // PushByte n carries n + 1 data bytes and PushWord n carries 2(n + 1). For example,
            // PushWord2 skips 6 bytes.
            position += opcode - Opcode.PushByte0 + 1;
        } else if (opcode >= Opcode.PushWord0 && opcode <= Opcode.PushWord7) {
            position += (opcode - Opcode.PushWord0 + 1) * 2;
        }
    }
    private void EndFunction() {
    }
    /// <summary>
    /// Reads a count byte, then pushes that many unsigned bytes. It stops early if the stream end
    /// is reached.
    /// </summary>
    private void PushNBytes() {
        byte count = instructions[position++];
        for (; count > 0 && position <= instructions.GetEnd(); count--) {
            State.Stack.Push(instructions[position++]);
        }
    }
    private void PushNWords() {
        byte count = instructions[position++];
        for (; count > 0 && position <= instructions.GetEnd() - 2; count--) {
            // Each word is big-endian and sign-extended through short; C# evaluates the operands
            // left to right, so the high byte is read first. For example, FF FE gives 65534, and
            // the cast yields −2.
            State.Stack.Push((short)((instructions[position++] << 8) + instructions[position++]));
        }
    }
    /// <summary>
    /// The opcode's offset n means n + 1 bytes, so PushByte0 pushes a single byte.
    /// </summary>
    private void PushBytes(int count) {
        for (int remaining = count + 1; remaining > 0 && position <= instructions.GetEnd(); remaining--) {
            State.Stack.Push(instructions[position++]);
        }
    }
    private void PushWords(int count) {
        // remaining counts bytes, dropping by 2 for each word, so n + 1 words are pushed.
        for (int remaining = (count + 1) * 2; remaining > 0 && position <= instructions.GetEnd(); remaining -= 2) {
            State.Stack.Push((short)((instructions[position++] << 8) + instructions[position++]));
        }
    }
    private void SetScanType() {
        State.ScanType = (int)State.Stack.Pop();
    }
    /// <summary>
    /// Only the low 8 bits are used. 255 turns the flag on, 0 turns it off, and any other value
    /// leaves it unchanged. For example, 511 &amp; 255 = 255 sets it true.
    /// </summary>
    private void SetScanControl() {
        int value = (int)State.Stack.Pop() & 255;
        if (value == 255) {
            State.ScanControl = true;
            return;
        }
        if (value == 0) {
            State.ScanControl = false;
        }
    }
    /// <summary>
    /// Stack values are in 64ths, so the quotient is scaled back up by 64. For example, 128 / 64 ×
    /// 64 = 128 (2.0 ÷ 1.0 = 2.0).
    /// </summary>
    private void Divide() {
        double divisor = State.Stack.Pop();
        double dividend = State.Stack.Pop();
        State.Stack.Push(dividend / divisor * 64d);
    }
    /// <summary>
    /// The product of two 64ths values carries 64 twice, so one factor is divided out. For example,
    /// 128 × 192 / 64 = 384 (2.0 × 3.0 = 6.0).
    /// </summary>
    private void Multiply() {
        double right = State.Stack.Pop();
        double left = State.Stack.Pop();
        State.Stack.Push(left * right / 64d);
    }
    private void Negate() {
        double value = State.Stack.Pop();
        State.Stack.Push(-value);
    }
    private void SetControlValueCutIn() {
        State.ControlValueCutIn = State.Stack.Pop();
    }
    private void ReadControlValue() {
        int index = (int)State.Stack.Pop();
        // Table entries are in whole coordinate units, so they are scaled to 64ths on the stack.
        State.Stack.Push(fontFace.File().GetControlValueTable().GetShort(index) * 64d);
    }
    private void Duplicate() {
        double value = State.Stack.Pop();
        State.Stack.Push(value);
        State.Stack.Push(value);
    }
    /// <summary>
    /// Converts from 64ths, rounds through RoundValue, and tests parity. Math.Round rounds halves
    /// to even, so 96 (1.5) becomes 2 and counts as even.
    /// </summary>
    private void Odd() {
        double value = State.Stack.Pop();
        if (RoundValue(value / 64d, 0d) % 2 == 0) {
            State.Stack.Push(0d);
            return;
        }
        State.Stack.Push(1d);
    }
    private void Even() {
        double value = State.Stack.Pop();
        if (RoundValue(value / 64d, 0d) % 2 == 0) {
            State.Stack.Push(1d);
            return;
        }
        State.Stack.Push(0d);
    }
    private void Pop() {
        State.Stack.Pop();
    }
    /// <summary>
    /// The value is stored unscaled and truncated to short, unlike WriteControlValuePixels, which
    /// divides by 64 first.
    /// </summary>
    private void WriteControlValueFunits() {
        double value = State.Stack.Pop();
        int index = (int)State.Stack.Pop();
        fontFace.File().GetControlValueTable().SetShort(index, (short)value);
    }
    /// <summary>
    /// For example, 100 is 1.5625 pixels; it rounds to 2, and 128 is pushed. The compensation term
    /// only applies when RoundState is ToGrid.
    /// </summary>
    private void Round(int compensationIndex) {
        double value = State.Stack.Pop();
        // The value is in 64ths of a pixel, and is rounded in whole pixels.
        int rounded = RoundValue(value / 64d, State.EngineCompensation[compensationIndex]) * 64;
        State.Stack.Push(rounded);
    }
    private void WriteControlValuePixels() {
        double value = State.Stack.Pop();
        int index = (int)State.Stack.Pop();
        // Converts from 64ths to whole units and truncates toward zero: 100 / 64 = 1.5625 is
        // stored as 1.
        fontFace.File().GetControlValueTable().SetShort(index, (short)(value / 64d));
    }
    /// <summary>
    /// Pushing the old top first leaves the old second item on top.
    /// </summary>
    private void Swap() {
        double top = State.Stack.Pop();
        double below = State.Stack.Pop();
        State.Stack.Push(top);
        State.Stack.Push(below);
    }
    /// <summary>
    /// Axis 0 points the freedom vector and both projection vectors along (0, 1), and axis 1 points
    /// them along (1, 0). The matching Projector and Mover are replaced too. Any other value
    /// changes nothing.
    /// </summary>
    private void SetVectorsToAxis(int axis) {
        switch (axis) {
        case 0:
            State.FreedomVector.Set(0d, 1d);
            State.ProjectionVector.Set(0d, 1d);
            State.DualProjectionVector.Set(0d, 1d);
            State.Projector = new LatestValueMerger();
            State.Mover = new LatestValueMerger();
            return;
        case 1:
            State.FreedomVector.Set(1d, 0d);
            State.ProjectionVector.Set(1d, 0d);
            State.DualProjectionVector.Set(1d, 0d);
            State.Projector = new XAxisVector();
            State.Mover = new XAxisVector();
            return;
        }
    }
    /// <summary>
    /// Pops two point numbers and takes the vector from the first (zone pointer 1) to the second
    /// (zone pointer 2), using current coordinates. Mode 0 uses that vector as it is, and mode 1
    /// turns it first. Both projection vectors and Projector are updated, but the freedom vector
    /// and Mover are not.
    /// </summary>
    private void SetProjectionVectorToLine(int mode) {
        int first = (int)State.Stack.Pop();
        int second = (int)State.Stack.Pop();
        double dx = State.ZonePointer2.Current().X[second] - State.ZonePointer1.Current().X[first];
        double dy = State.ZonePointer2.Current().Y[second] - State.ZonePointer1.Current().Y[first];
        switch (mode) {
        case 0:
            State.ProjectionVector.Set(dx, dy);
            State.DualProjectionVector.Set(dx, dy);
            State.Projector = new AngledVector(State.ProjectionVector);
            return;
        case 1:
            // Turned a quarter counter-clockwise.
            double previousX = dx;
            // For example, (3, 4) becomes (−4, 3).
            dx = -dy;
            dy = previousX;
            State.ProjectionVector.Set(dx, dy);
            State.DualProjectionVector.Set(dx, dy);
            State.Projector = new AngledVector(State.ProjectionVector);
            return;
        }
    }
    /// <summary>
    /// Picks the Mover by the vector's shape. Both components nonzero gives AngledVector. A nonzero
    /// Y alone gives the same Mover type that Y-axis mode uses. Anything else, including (0, 0),
    /// gives XAxisVector.
    /// </summary>
    private void SetFreedomVectorToProjection() {
        State.FreedomVector.Set(State.ProjectionVector.GetX(), State.ProjectionVector.GetY());
        if (State.FreedomVector.GetX() != 0d && State.FreedomVector.GetY() != 0d) {
            State.Mover = new AngledVector(State.FreedomVector);
            return;
        }
        if (State.FreedomVector.GetY() != 0d) {
            State.Mover = new LatestValueMerger();
            return;
        }
        State.Mover = new XAxisVector();
    }
    /// <summary>
    /// Moves the third item to the top. With 1, 2, 3 from the bottom (3 on top), the stack becomes
    /// 2, 3, 1.
    /// </summary>
    private void Roll() {
        double first = State.Stack.Pop();
        double second = State.Stack.Pop();
        double third = State.Stack.Pop();
        State.Stack.Push(second);
        State.Stack.Push(first);
        State.Stack.Push(third);
    }
    /// <summary>
    /// Repeats Loop times. Each pass pops a point in zone pointer 1 and moves it by the negative of
    /// its projected offset from ReferencePoint0 in zone pointer 0, so the two project to the same
    /// value. If Loop is 0 or less, nothing is popped.
    /// </summary>
    private void AlignToReferencePoint() {
        while (State.Loop > 0) {
            int point = (int)State.Stack.Pop();
            double distance = State.Projector.Project(State.ZonePointer1.Current().X[point] - State.ZonePointer0.Current().X[State.ReferencePoint0], State.ZonePointer1.Current().Y[point] - State.ZonePointer0.Current().Y[State.ReferencePoint0]);
            State.Mover.Move(State.ZonePointer1.Current(), point, -distance);
            State.Loop--;
        }
        // Loop is reset to 1 after the instruction so that a count set earlier affects only one
        // instruction.
        State.Loop = 1;
    }
    private void SetReferencePoint0() {
        State.ReferencePoint0 = (int)State.Stack.Pop();
    }
    private void SetReferencePoint1() {
        State.ReferencePoint1 = (int)State.Stack.Pop();
    }
    private void SetReferencePoint2() {
        State.ReferencePoint2 = (int)State.Stack.Pop();
    }
    /// <summary>
    /// Pops a target in 64ths, then a point. It moves the point so its projection equals the
    /// target. For example, 320 is 5.0; with a current projection of 3.25, the move is 1.75.
    /// </summary>
    private void SetCoordinateFromStack() {
        double value = State.Stack.Pop();
        int point = (int)State.Stack.Pop();
        double projected = State.Projector.Project(State.ZonePointer2.Current().X[point], State.ZonePointer2.Current().Y[point]);
        State.Mover.Move(State.ZonePointer2.Current(), point, value / 64d - projected);
    }
    /// <summary>
    /// For Loop points, keeps each point's relative position between ReferencePoint1 (zone 0) and
    /// ReferencePoint2 (zone 1). Originals 0, 10 and point 4 give a ratio of 0.4; with current
    /// references 0 and 12, the target is 4.8.
    /// </summary>
    private void InterpolatePoints() {
        while (State.Loop > 0) {
            int point = (int)State.Stack.Pop();
            double originalPoint = State.Projector.Project(State.ZonePointer2.Original().X[point], State.ZonePointer2.Original().Y[point]);
            double originalFirst = State.Projector.Project(State.ZonePointer0.Original().X[State.ReferencePoint1], State.ZonePointer0.Original().Y[State.ReferencePoint1]);
            double originalSecond = State.Projector.Project(State.ZonePointer1.Original().X[State.ReferencePoint2], State.ZonePointer1.Original().Y[State.ReferencePoint2]);
            double currentPoint = State.Projector.Project(State.ZonePointer2.Current().X[point], State.ZonePointer2.Current().Y[point]);
            double currentFirst = State.Projector.Project(State.ZonePointer0.Current().X[State.ReferencePoint1], State.ZonePointer0.Current().Y[State.ReferencePoint1]);
            double currentSecond = State.Projector.Project(State.ZonePointer1.Current().X[State.ReferencePoint2], State.ZonePointer1.Current().Y[State.ReferencePoint2]);
            // When both references project to the same original value, the ratio would divide by
            // zero, so the point is left in place while the loop still counts down.
            if (originalFirst != originalSecond) {
                double ratio = (originalPoint - originalFirst) / (originalSecond - originalFirst);
                double target = currentFirst + (currentSecond - currentFirst) * ratio;
                State.Mover.Move(State.ZonePointer2.Current(), point, target - currentPoint);
            }
            State.Loop--;
        }
        State.Loop = 1;
    }
    /// <summary>
    /// Works one contour at a time in zone pointer 2, using the touched flags of the chosen axis (1
    /// is X, 0 is Y). Untouched points between successive touched points are interpolated. The
    /// points before the first and after the last touched point are then handled against the first
    /// and last touched points. Contours with no touched point are left alone.
    /// </summary>
    private void InterpolateUntouched(int axis) {
        AccumulatorBuffer current = State.ZonePointer2.Current();
        AccumulatorBuffer original = State.ZonePointer2.Original();
        bool[] touched = axis == 1 ? current.TouchedX : current.TouchedY;
        int contourStart = 0;
        for (int contour = 0; contour < State.ZonePointer2.Current().ContourCount; contour++) {
            int contourEnd = current.EndPoints[contour];
            int previous = -1;
            int searchFrom = contourStart;
            int firstTouched = -1;
            int lastTouched = -1;
            bool found;
            do {
                int touchedPoint;
                found = FindTouched(searchFrom, contourEnd, touched, out touchedPoint);
                if (found) {
                    if (firstTouched == -1) {
                        firstTouched = touchedPoint;
                    }
                    lastTouched = touchedPoint;
                    // Only a real gap is processed; adjacent touched points such as 4 and 5 give 5
                    // − 4 − 1 = 0, so nothing is done.
                    if (previous != -1 && touchedPoint - previous - 1 > 0) {
                        InterpolateRange(axis, original, current, previous, touchedPoint, previous + 1, touchedPoint - 1);
                    }
                    previous = touchedPoint;
                    searchFrom = previous + 1;
                }
            } while (found);
            // The runs at the start and end of the contour use the first and last touched points
            // as references, which treats the contour as a closed loop.
            if (firstTouched != -1 && lastTouched != -1) {
                if (firstTouched != lastTouched) {
                    if (contourStart != firstTouched) {
                        InterpolateRange(axis, original, current, firstTouched, lastTouched, contourStart, firstTouched - 1);
                    }
                    if (contourEnd != lastTouched) {
                        InterpolateRange(axis, original, current, firstTouched, lastTouched, lastTouched + 1, contourEnd);
                    }
                } else {
                    // With exactly one touched point, previous is that point, and every other
                    // point in the contour shifts by the same displacement along the axis.
                    double originalValue = axis == 1 ? original.X[previous] : original.Y[previous];
                    double shift = (axis == 1 ? current.X[previous] : current.Y[previous]) - originalValue;
                    for (int point = contourStart; point <= contourEnd; point++) {
                        if (point != previous) {
                            if (axis == 0) {
                                current.Y[point] += shift;
                            } else if (axis == 1) {
                                current.X[point] += shift;
                            }
                        }
                    }
                }
            }
            contourStart = contourEnd + 1;
        }
    }
    /// <summary>
    /// With round 1, the point's current projection is rounded and the point moved by the
    /// difference: 3.4 becomes 3, a shift of −0.4. With round 0, Move is called with a shift of 0.
    /// Both reference points 0 and 1 become this point.
    /// </summary>
    private void MoveDirectAbsolutePoint(int round) {
        int point = (int)State.Stack.Pop();
        double shift = 0d;
        if (round == 1) {
            shift = State.Projector.Project(State.ZonePointer0.Current().X[point], State.ZonePointer0.Current().Y[point]);
            shift = RoundValue(shift, State.EngineCompensation[0]) - shift;
        }
        State.Mover.Move(State.ZonePointer0.Current(), point, shift);
        State.ReferencePoint0 = point;
        State.ReferencePoint1 = point;
    }
    /// <summary>
    /// Flags come from the opcode's offset. Bit 16 makes the point the new ReferencePoint0, bit 8
    /// applies MinimumDistance, bit 4 rounds instead of truncating, and bits 0–1 select the
    /// EngineCompensation entry. For example, opcode 245 gives 21 = 16 + 4 + 1.
    /// </summary>
    private void MoveIndirectRelativePoint(int flags) {
        int cvtIndex = (int)State.Stack.Pop();
        int point = (int)State.Stack.Pop();
        double distance = fontFace.File().GetControlValueTable().GetShort(cvtIndex);
        // A table distance within SingleWidthCutIn of SingleWidthValue is replaced by that value,
        // keeping its sign.
        if (IsNearSingleWidth(distance)) {
            if (distance >= 0d) {
                distance = State.SingleWidthValue;
            } else {
                distance = -State.SingleWidthValue;
            }
        }
        double currentDistance = State.Projector.Project(State.ZonePointer1.Current().X[point] - State.ZonePointer0.Current().X[State.ReferencePoint0], State.ZonePointer1.Current().Y[point] - State.ZonePointer0.Current().Y[State.ReferencePoint0]);
        double originalDistance = State.Projector.Project(State.ZonePointer1.Original().X[point] - State.ZonePointer0.Original().X[State.ReferencePoint0], State.ZonePointer1.Original().Y[point] - State.ZonePointer0.Original().Y[State.ReferencePoint0]);
        // The distance takes the sign of the original offset from ReferencePoint0. A zero original
        // offset leaves the sign unchanged.
        if (State.AutoFlip && originalDistance != 0d) {
            if (originalDistance < 0d && distance > 0d || originalDistance > 0d && distance < 0d) {
                distance = -distance;
            }
        }
        double target;
        if ((flags & 4) != 0) {
            target = RoundValue(distance, State.EngineCompensation[flags & 3]);
        } else {
            target = Truncate(distance, State.EngineCompensation[flags & 3]);
        }
        // The floor keeps the direction of the original offset: positive targets are raised to
        // MinimumDistance, and negative ones are pushed down to −MinimumDistance.
        if ((flags & 8) != 0) {
            if (originalDistance >= 0d) {
                if (target < State.MinimumDistance) {
                    target = State.MinimumDistance;
                }
            } else if (target > -State.MinimumDistance) {
                target = -State.MinimumDistance;
            }
        }
        State.Mover.Move(State.ZonePointer1.Current(), point, target - currentDistance);
        // Order matters here: ReferencePoint1 takes the old ReferencePoint0 before bit 16 may
        // replace it.
        State.ReferencePoint1 = State.ReferencePoint0;
        if ((flags & 16) != 0) {
            State.ReferencePoint0 = point;
        }
        State.ReferencePoint2 = point;
    }
    /// <summary>
    /// The distance to keep comes from the original outline between ReferencePoint0 (zone 0) and
    /// the point (zone 1). It then passes through single-width substitution, rounding or truncation
    /// and the optional minimum. The point moves so its current offset matches. The flags bits mean
    /// the same as in MoveIndirectRelativePoint.
    /// </summary>
    private void MoveDirectRelativePoint(int flags) {
        int point = (int)State.Stack.Pop();
        double distance = State.Projector.Project(State.ZonePointer1.Original().X[point] - State.ZonePointer0.Original().X[State.ReferencePoint0], State.ZonePointer1.Original().Y[point] - State.ZonePointer0.Original().Y[State.ReferencePoint0]);
        ApplySingleWidth(ref distance);
        double target;
        if ((flags & 4) != 0) {
            target = RoundValue(distance, State.EngineCompensation[flags & 3]);
        } else {
            target = Truncate(distance, State.EngineCompensation[flags & 3]);
        }
        if ((flags & 8) != 0) {
            // The sign for the minimum distance comes from the distance after single-width
            // substitution, not from the rounded target.
            if (distance >= 0d) {
                if (target < State.MinimumDistance) {
                    target = State.MinimumDistance;
                }
            } else if (target > -State.MinimumDistance) {
                target = -State.MinimumDistance;
            }
        }
        double currentDistance = State.Projector.Project(State.ZonePointer1.Current().X[point] - State.ZonePointer0.Current().X[State.ReferencePoint0], State.ZonePointer1.Current().Y[point] - State.ZonePointer0.Current().Y[State.ReferencePoint0]);
        State.Mover.Move(State.ZonePointer1.Current(), point, target - currentDistance);
        State.ReferencePoint1 = State.ReferencePoint0;
        State.ReferencePoint2 = point;
        if ((flags & 16) != 0) {
            State.ReferencePoint0 = point;
        }
    }
    /// <summary>
    /// Moves the point in zone pointer 0 to the absolute position given by a table entry, measured
    /// along Projector. With round 1, the entry is rounded first.
    /// </summary>
    private void MoveIndirectAbsolutePoint(int round) {
        int cvtIndex = (int)State.Stack.Pop();
        int point = (int)State.Stack.Pop();
        int distance = fontFace.File().GetControlValueTable().GetShort(cvtIndex);
        double currentPosition = State.Projector.Project(State.ZonePointer0.Current().X[point], State.ZonePointer0.Current().Y[point]);
        if (round == 1) {
            distance = RoundValue(distance, State.EngineCompensation[0]);
        }
        State.Mover.Move(State.ZonePointer0.Current(), point, distance - currentPosition);
        State.ReferencePoint0 = point;
        State.ReferencePoint1 = point;
    }
    /// <summary>
    /// Pops a distance in 64ths, then a point, and moves the point that far from ReferencePoint0
    /// along the projection: 96 means 1.5. Only bit 1 of flags is checked, to update
    /// ReferencePoint0.
    /// </summary>
    private void MoveStackIndirectRelativePoint(int flags) {
        int distance = (int)State.Stack.Pop();
        int point = (int)State.Stack.Pop();
        double currentDistance = State.Projector.Project(State.ZonePointer1.Current().X[point] - State.ZonePointer0.Current().X[State.ReferencePoint0], State.ZonePointer1.Current().Y[point] - State.ZonePointer0.Current().Y[State.ReferencePoint0]);
        State.Mover.Move(State.ZonePointer1.Current(), point, distance / 64d - currentDistance);
        State.ReferencePoint1 = State.ReferencePoint0;
        State.ReferencePoint2 = point;
        if ((flags & 1) != 0) {
            State.ReferencePoint0 = point;
        }
    }
    /// <summary>
    /// The popped index counts from 1, and Peek receives it reduced by one.
    /// </summary>
    private void CopyIndex() {
        int index = (int)State.Stack.Pop();
        State.Stack.Push(State.Stack.Peek(index - 1));
    }
    /// <summary>
    /// Enables the compensation term in RoundValue.
    /// </summary>
    private void RoundToGrid() {
        State.RoundState = RoundMode.ToGrid;
    }
    private void Add() {
        double right = State.Stack.Pop();
        double left = State.Stack.Pop();
        State.Stack.Push(left + right);
    }
    private void Subtract() {
        double right = State.Stack.Pop();
        double left = State.Stack.Pop();
        State.Stack.Push(left - right);
    }
    private void Absolute() {
        double value = State.Stack.Pop();
        State.Stack.Push(System.Math.Abs(value));
    }
    /// <summary>
    /// Pops two points and pushes the projected distance from the first (zone 0) to the second
    /// (zone 1), scaled to 64ths. Mode 0 uses current coordinates, and any other mode uses original
    /// ones. For example, 2.5 becomes 160.
    /// </summary>
    private void MeasureDistance(int mode) {
        int first = (int)State.Stack.Pop();
        int second = (int)State.Stack.Pop();
        double distance;
        switch (mode) {
        case 0:
            distance = State.Projector.Project(State.ZonePointer1.Current().X[second] - State.ZonePointer0.Current().X[first], State.ZonePointer1.Current().Y[second] - State.ZonePointer0.Current().Y[first]);
            break;
        case 1:
        default:
            distance = State.Projector.Project(State.ZonePointer1.Original().X[second] - State.ZonePointer0.Original().X[first], State.ZonePointer1.Original().Y[second] - State.ZonePointer0.Original().Y[first]);
            break;
        }
        State.Stack.Push(distance * 64d);
    }
    /// <summary>
    /// Pushes X and then Y, unscaled, so Y ends up on top. SetProjectionVectorFromStack pops them
    /// in the reverse order, so the pair round-trips.
    /// </summary>
    private void GetProjectionVector() {
        State.Stack.Push(State.ProjectionVector.GetX());
        State.Stack.Push(State.ProjectionVector.GetY());
    }
    private void SetProjectionVectorFromStack() {
        double y = State.Stack.Pop();
        double x = State.Stack.Pop();
        State.ProjectionVector.Set(x, y);
        State.DualProjectionVector.Set(x, y);
        State.Projector = new AngledVector(State.ProjectionVector);
    }
    /// <summary>
    /// Sets points from to to on one axis from two reference points. Points whose original lies
    /// strictly between the references' originals are interpolated linearly. Other points move by
    /// the shift of the nearer reference. With originals 10 and 20 and currents 12 and 26, a point
    /// at 15 becomes 19, and one at 25 shifts by 6 to 31.
    /// </summary>
    private static void InterpolateRange(int axis, AccumulatorBuffer original, AccumulatorBuffer current, int firstReference, int secondReference, int from, int to) {
        double originalFirst = axis == 1 ? original.X[firstReference] : original.Y[firstReference];
        double originalSecond = axis == 1 ? original.X[secondReference] : original.Y[secondReference];
        double currentFirst = axis == 1 ? current.X[firstReference] : current.Y[firstReference];
        double currentSecond = axis == 1 ? current.X[secondReference] : current.Y[secondReference];
        for (int point = from; point <= to; point++) {
            double originalValue = axis == 1 ? original.X[point] : original.Y[point];
            double value;
            // Both tests are strict, so references with equal originals never reach the division;
            // their points take the shift path.
            if (originalSecond > originalFirst && originalValue > originalFirst && originalValue < originalSecond || originalSecond < originalFirst && originalValue > originalSecond && originalValue < originalFirst) {
                double ratio = (originalValue - originalFirst) / (originalSecond - originalFirst);
                value = currentFirst + (currentSecond - currentFirst) * ratio;
            } else {
                double distanceToFirst = System.Math.Abs(originalValue - originalFirst);
                double distanceToSecond = System.Math.Abs(originalSecond - originalValue);
                // On a tie in distance, the second reference's shift is used.
                double shift = distanceToFirst < distanceToSecond ? currentFirst - originalFirst : currentSecond - originalSecond;
                value = originalValue + shift;
            }
            if (axis == 0) {
                current.Y[point] = value;
            } else if (axis == 1) {
                current.X[point] = value;
            }
        }
    }
    /// <summary>
    /// Finds the lowest touched index in the inclusive range [from, to]. It returns false and −1 if
    /// there is none.
    /// </summary>
    private static bool FindTouched(int from, int to, bool[] touched, out int point) {
        for (int index = from; index <= to; index++) {
            if (touched[index]) {
                point = index;
                return true;
            }
        }
        point = -1;
        return false;
    }
    /// <summary>
    /// Replaces the distance with ±SingleWidthValue when it is near the single width. Zero counts
    /// as positive.
    /// </summary>
    private void ApplySingleWidth(ref double distance) {
        if (IsNearSingleWidth(distance)) {
            if (distance >= 0d) {
                distance = State.SingleWidthValue;
                return;
            }
            distance = -State.SingleWidthValue;
        }
    }
    /// <summary>
    /// For example, with SingleWidthValue 1.0 and cut-in 0.25, 1.1 is within range (0.1 &lt; 0.25)
    /// and 1.3 is not.
    /// </summary>
    private bool IsNearSingleWidth(double distance) {
        return System.Math.Abs(distance - State.SingleWidthValue) < State.SingleWidthCutIn;
    }
    /// <summary>
    /// Math.Round rounds halves to the even integer, so 2.5 gives 2 and 3.5 gives 4. The
    /// compensation is added only when RoundState is ToGrid.
    /// </summary>
    private int RoundValue(double value, double compensation) {
        if (State.RoundState == RoundMode.ToGrid) {
            return (int)System.Math.Round(value + compensation);
        }
        return (int)System.Math.Round(value);
    }
    /// <summary>
    /// The int cast truncates toward zero: −1.7 gives −1.
    /// </summary>
    private static double Truncate(double value, double compensation) {
        return (int)value;
    }
    /// <summary>
    /// Maps each byte read from the stream to an instruction. The push and point-move families must
    /// keep consecutive values, because Run and SkipInstruction find their operand counts and flags
    /// by subtracting the first member's value.
    /// </summary>
    internal enum Opcode : byte {
        SetVectorsToYAxis = 0,
        SetVectorsToXAxis = 1,
        SetProjectionVectorPerpendicular = 6,
        SetProjectionVectorParallel = 7,
        SetProjectionVectorFromStack = 10,
        GetProjectionVector = 12,
        SetFreedomVectorToProjection = 14,
        SetReferencePoint0 = 16,
        SetReferencePoint1 = 17,
        SetReferencePoint2 = 18,
        RoundToGrid = 24,
        Else = 27,
        SetControlValueTableCutIn = 29,
        InstructionDefinition = 137,
        Duplicate = 32,
        Pop = 33,
        Swap = 35,
        CopyIndex = 37,
        Call = 43,
        MoveDirectAbsolutePoint0 = 46,
        MoveDirectAbsolutePoint1 = 47,
        FunctionDefinition = 44,
        EndFunction = 45,
        InterpolateUntouchedY = 48,
        InterpolateUntouchedX = 49,
        InterpolatePoint = 57,
        MoveStackIndirectRelativePoint0 = 58,
        MoveStackIndirectRelativePoint1 = 59,
        AlignToReferencePoint = 60,
        MoveIndirectAbsolutePoint0 = 62,
        MoveIndirectAbsolutePoint1 = 63,
        PushNBytes = 64,
        PushNWords = 65,
        WriteStore = 66,
        ReadStore = 67,
        WriteControlValueTablePixels = 68,
        ReadControlValueTable = 69,
        SetCoordinateFromStack = 72,
        MeasureDistance0 = 73,
        MeasureDistance1 = 74,
        MeasurePixelsPerEm = 75,
        LessThan = 80,
        LessThanOrEqual = 81,
        GreaterThan = 82,
        GreaterThanOrEqual = 83,
        Equal = 84,
        NotEqual = 85,
        Odd = 86,
        Even = 87,
        If = 88,
        EndIf = 89,
        Add = 96,
        Subtract = 97,
        Divide = 98,
        Multiply = 99,
        Absolute = 100,
        Negate = 101,
        Round1 = 104,
        Round2 = 105,
        Round3 = 106,
        Round4 = 107,
        WriteControlValueFunits = 112,
        ScanControl = 133,
        Roll = 138,
        ScanType = 141,
        PushByte0 = 176,
        PushByte1 = 177,
        PushByte2 = 178,
        PushByte3 = 179,
        PushByte4 = 180,
        PushByte5 = 181,
        PushByte6 = 182,
        PushByte7 = 183,
        PushWord0 = 184,
        PushWord1 = 185,
        PushWord2 = 186,
        PushWord3 = 187,
        PushWord4 = 188,
        PushWord5 = 189,
        PushWord6 = 190,
        PushWord7 = 191,
        MoveDirectRelativePoint0 = 192,
        MoveDirectRelativePoint1 = 193,
        MoveDirectRelativePoint2 = 194,
        MoveDirectRelativePoint3 = 195,
        MoveDirectRelativePoint4 = 196,
        MoveDirectRelativePoint5 = 197,
        MoveDirectRelativePoint6 = 198,
        MoveDirectRelativePoint7 = 199,
        MoveDirectRelativePoint8 = 200,
        MoveDirectRelativePoint9 = 201,
        MoveDirectRelativePoint10 = 202,
        MoveDirectRelativePoint11 = 203,
        MoveDirectRelativePoint12 = 204,
        MoveDirectRelativePoint13 = 205,
        MoveDirectRelativePoint14 = 206,
        MoveDirectRelativePoint15 = 207,
        MoveDirectRelativePoint16 = 208,
        MoveDirectRelativePoint17 = 209,
        MoveDirectRelativePoint18 = 210,
        MoveDirectRelativePoint19 = 211,
        MoveDirectRelativePoint20 = 212,
        MoveDirectRelativePoint21 = 213,
        MoveDirectRelativePoint22 = 214,
        MoveDirectRelativePoint23 = 215,
        MoveDirectRelativePoint24 = 216,
        MoveDirectRelativePoint25 = 217,
        MoveDirectRelativePoint26 = 218,
        MoveDirectRelativePoint27 = 219,
        MoveDirectRelativePoint28 = 220,
        MoveDirectRelativePoint29 = 221,
        MoveDirectRelativePoint30 = 222,
        MoveDirectRelativePoint31 = 223,
        MoveIndirectRelativePoint0 = 224,
        MoveIndirectRelativePoint1 = 225,
        MoveIndirectRelativePoint2 = 226,
        MoveIndirectRelativePoint3 = 227,
        MoveIndirectRelativePoint4 = 228,
        MoveIndirectRelativePoint5 = 229,
        MoveIndirectRelativePoint6 = 230,
        MoveIndirectRelativePoint7 = 231,
        MoveIndirectRelativePoint8 = 232,
        MoveIndirectRelativePoint9 = 233,
        MoveIndirectRelativePoint10 = 234,
        MoveIndirectRelativePoint11 = 235,
        MoveIndirectRelativePoint12 = 236,
        MoveIndirectRelativePoint13 = 237,
        MoveIndirectRelativePoint14 = 238,
        MoveIndirectRelativePoint15 = 239,
        MoveIndirectRelativePoint16 = 240,
        MoveIndirectRelativePoint17 = 241,
        MoveIndirectRelativePoint18 = 242,
        MoveIndirectRelativePoint19 = 243,
        MoveIndirectRelativePoint20 = 244,
        MoveIndirectRelativePoint21 = 245,
        MoveIndirectRelativePoint22 = 246,
        MoveIndirectRelativePoint23 = 247,
        MoveIndirectRelativePoint24 = 248,
        MoveIndirectRelativePoint25 = 249,
        MoveIndirectRelativePoint26 = 250,
        MoveIndirectRelativePoint27 = 251,
        MoveIndirectRelativePoint28 = 252,
        MoveIndirectRelativePoint29 = 253,
        MoveIndirectRelativePoint30 = 254,
        MoveIndirectRelativePoint31 = 255,
    }
}
