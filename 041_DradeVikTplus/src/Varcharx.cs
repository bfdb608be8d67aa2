/*
 * Declares five classes, each empty apart from a public parameterless constructor, so their
 * instances carry no data and differ only by type.
 */
namespace DradeVik.Tplus
{
    public class Varchar3
    {
        public Varchar3()
        {
        }
    }

    public class Varchar20
    {
        public Varchar20()
        {
        }
    }

    public class Varchar50
    {
        public Varchar50()
        {
        }
    }

    public class Varchar80
    {
        public Varchar80()
        {
        }
    }

    public class Varchar100
    {
        public Varchar100()
        {
        }
    }
}
