/*
 * Members take the implicit values 0 to 3 in declaration order.
 */
namespace MediaInfoLib
{
    public enum InfoOptions
    {
        ShowInInform,
        Support,
        ShowInSupported,
        TypeOfValue
    }
}
