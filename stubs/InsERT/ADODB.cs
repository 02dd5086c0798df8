// Stands in for ADODB (the ADO COM library): the connection object the ERP hands out.
namespace ADODB
{
    public interface _Connection
    {
        string ConnectionString { get; }
    }
}
