public class PackageProduct
{
}
