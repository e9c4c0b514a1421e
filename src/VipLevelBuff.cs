public class VipLevelBuff
{
}
