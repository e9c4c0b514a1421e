public class AccountCostume
{
}
