using System;

/// <summary>
/// Fill mode of a parsed path description; <see cref="ConfigParser"/> maps the fill attribute to it
/// and uses <see cref="aes"/> when the attribute is missing or unknown.
/// </summary>
internal enum ValueKind
{
  dqq,
  dqr,
  aep,
  aeq,
  aes,
  aer
}
