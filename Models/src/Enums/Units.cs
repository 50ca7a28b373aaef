/*
 * Three unit kinds, Pieces, Kg and Liter, numbered 0 to 2 by default.
 */
namespace Models.Enums
{
    public enum Units
    {
        Pieces,Kg,Liter
    }
}
