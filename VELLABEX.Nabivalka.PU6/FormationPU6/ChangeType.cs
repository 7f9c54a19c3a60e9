/*
 * Add/Edit change kind and the delegate for PU6 change events.
 */
namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    public enum ChangeType
    {
        Add,
        Edit
    }

    public delegate void PU6ChangeEventHandler(object sender, PU6ChangeEventArgs e);
}
