using TORRADOR.ExpenseLogger.DomainModel.Abstract;

namespace TORRADOR.ExpenseLogger.WebUI.Models.Shared
{
    /// <summary>
    /// A ProcessResult as the pages' scripts read it in a JSON answer.
    /// </summary>
    public class JsonProcessResult
    {
        public JsonProcessResult(ProcessResult result, object data = null)
        {
            // Only ECode.Success counts as success.
            Success = result.Code == ProcessResult.ECode.Success;
            Code = (int)result.Code;
            // A failure message is prefixed with the code's lookup text and ": ".
            Message = Success ? result.Message : ProcessResult.ECodeLookup[result.Code] + ": " + result.Message;
            Data = data;
        }

        public bool Success { get; private set; }
        public int Code { get; private set; }
        public string Message { get; private set; }
        public object Data { get; private set; }
    }
}
