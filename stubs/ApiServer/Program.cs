// Stand-in for the computational-knowledge web service (see README): filled in by the query-model issue.
public static class Program
{
    public static void Main(string[] args) { }
}
