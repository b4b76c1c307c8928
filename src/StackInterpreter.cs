/// <summary>
/// Interprets a data block token by token with number, text and byte operators, pushing numeric
/// operands onto a stack and recording hint data in a ColorEntry. ReadToken tags the hint kind Stem
/// or Generic from each token's text, while WriteObject stores the first number as the hint value
/// and any byte or text data as the hint's data.
/// </summary>
internal sealed class StackInterpreter : ReadCheckedBase, IInterpreter {
 private ColorEntry hintState;
 private System.Collections.Generic.List<byte> consumedBytes;
 private System.Collections.Generic.Stack<double> operandStack;

 public StackInterpreter(DataBlock block, ReadCheckedBase parent) : base(block, parent) {
  endMarkers = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823269511))};
  startKeywords = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272521)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272530)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272543)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823273381)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823273395)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823273402)), System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823269700))};
  SetOperators(new IOperator[]{new NumberOperator(this, block.GetData()), new TextOperator(this, block.GetData()), new BytesOperator(block, this)});
 }

 public System.Collections.Generic.Stack<double> OperandStack {
  get { return operandStack; }
  set { operandStack = value; }
 }

 public ColorEntry CurrentHintState {
  get { return hintState; }
  set { hintState = value; }
 }

 public override void Reset() {
  // These three fields are created only here, and each Reset discards the previous stack, hint
  // state and consumed bytes.
  operandStack = new System.Collections.Generic.Stack<double>();
  hintState = new ColorEntry();
  consumedBytes = new System.Collections.Generic.List<byte>();
  base.Reset();
 }

 protected override byte[] ReadToken(int position, out int length) {
  byte[] token = base.ReadToken(position, out length);
  if (token != null) {
   // The four keywords checked are the first four start keywords set in the constructor; a token
   // containing any of them marks a stem hint. A null token leaves the kind unchanged.
   if (ByteHelper.ContainsSequence(token, System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272521))) || ByteHelper.ContainsSequence(token, System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272530))) || ByteHelper.ContainsSequence(token, System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823272543))) || ByteHelper.ContainsSequence(token, System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823273381)))) {
    hintState.SetKind(HintKind.Stem);
   } else {
    hintState.SetKind(HintKind.Generic);
   }
  }
  return token;
 }

 protected override void Accept(int index) {
  consumedBytes.Add(data[index]);
  base.Accept(index);
 }

 public override void WriteObject(object operand) {
  NumberOperator number = operand as NumberOperator;
  if (number != null) {
   // While the value is still int.MinValue the first number is stored; the cast truncates any
   // fraction, so 12.7 becomes 12.
   if (hintState.GetValue() == int.MinValue) {
    hintState.SetValue((int)number.GetValue());
   }
   OperandStack.Push(number.GetValue());
  } else {
   BytesOperator bytes = operand as BytesOperator;
   if (bytes != null) {
    hintState.SetData(bytes.GetBytes());
   } else {
    TextOperator text = operand as TextOperator;
    if (text != null) {
     // Text operands are stored as their ASCII bytes.
     hintState.SetData(System.Text.Encoding.ASCII.GetBytes(text.GetText()));
    }
   }
  }
  base.WriteObject(operand);
 }
}
