public class PostMail
{
}
