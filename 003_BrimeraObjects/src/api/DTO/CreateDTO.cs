/*
 * Request naming a user and a POS id, and a response giving success and a message.
 */
namespace Brimera.Objects.api.DTO
{
    public class CreateRequest
    {
        public string User { get; set; }
        public string PosId { get; set; }
    }

    public class CreateResponse
    {
        public bool IsSuccessfull { get; set; }
        public string Message { get; set; }
    }
}
