public class Product
{
}
