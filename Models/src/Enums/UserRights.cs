/*
 * Eight rights numbered 0 to 7; ToStringSQL stores these numbers, so reordering the values changes
 * what stored strings mean.
 */
namespace Models.Enums
{
    public enum UserRights
    {
        AddNewUser,
        DeleteUser,
        ResetPassword,
        UpdateSurplus,
        ChangePrice,
        ShoppingCart,
        Price2,
        DeleteOrders
    }
}
