// The record that holds a coverage table's offset: coverage offsets are relative to it.
global using TableOwner = BinaryRecord;
