/// <summary>
/// Holds a sign-up id, a ticket count and the User record tied to them.
/// </summary>
public class BeautyHouseData
{
    public int signUpId;
    public int tickets;

    public User data = new User();
}
