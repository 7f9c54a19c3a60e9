/*
 * Two page orientations; Portrait, being first, is the enum's default value.
 */
namespace VELLABEX.Nabivalka.PU6
{
  public enum PageOrientation
  {
    Portrait,
    Landscape
  }
}
