/// <summary>
/// Collects FontRule objects together with two tables of text positions, one keyed by name and one
/// keyed by a number turned into its decimal string. Apply runs the rules in the order they were
/// added and passes both tables to each. Positions must therefore be registered before Apply for
/// the rules to see them.
/// </summary>
sealed class FontRegistry
{
 readonly System.Collections.Generic.List<FontRule> rules;
 readonly System.Collections.Generic.Dictionary<string, TextPosition> namedPositions;
 readonly System.Collections.Generic.Dictionary<string, TextPosition> numberedPositions;
 internal FontRegistry ( )
 {
  rules = new System.Collections.Generic.List<FontRule>();
  namedPositions = DictionaryFactory.Create<TextPosition>();
  numberedPositions = DictionaryFactory.Create<TextPosition>();
 }
 internal void AddItem ( FontRule rule )
 {
  rules.Add(rule);
 }
 internal void AddNamed ( string name, TextPosition position )
 {
  // A repeated name replaces the earlier position instead of throwing; AddNumbered behaves the
  // same way for a repeated number.
  namedPositions[name] = position;
 }
 internal void AddNumbered ( int number, TextPosition position )
 {
  numberedPositions[number.ToString()] = position;
 }
 internal void Apply ( ContentWriter writer )
 {
  for (int i = 0; i < rules.Count; i++)
  {
   rules[i].Apply(writer, namedPositions, numberedPositions);
  }
 }
}
