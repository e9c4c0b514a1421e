public class FullMoonBuff
{
}
