/// <summary>
/// Holds one Binding reference behind a getter and setter method pair; it starts null.
/// </summary>
sealed class BindingHolder
{
 Binding binding;
 public BindingHolder ( )
 {
 }
 public Binding Binding ( )
 {
  return binding;
 }
 public void Binding ( Binding value )
 {
  binding = value;
 }
}
