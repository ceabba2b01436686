/// <summary>
/// Keys 0 to 9 for why a request failed: time-out, corrupted data, bad setup, bad or missing server
/// reply, send or connect failure, client disconnect, success-handler failure and server error.
/// </summary>
internal enum FailReasonCode : int {
    STR_REASON_CODE_TIME_OUT                    = 0,
    STR_REASON_CODE_DATA_CORRUPTED              = 1,
    STR_REASON_CODE_MESSAGE_NOT_CORRECTLY_SETUP = 2,
    STR_REASON_CODE_SERVER_DID_NOT_REPLY_CORRECTLY = 3,
    STR_REASON_CODE_IMPOSSIBLE_TO_SEND_MESSAGE  = 4,
    STR_REASON_CODE_SERVER_WAS_UNABLE_TO_REPLY  = 5,
    STR_REASON_CODE_CLIENT_HAS_BEEN_DISCONNECTED = 6,
    STR_REASON_CODE_SUCCESS_FUNCTION_FAILED     = 7,
    STR_REASON_CODE_SERVER_ERROR                = 8,
    STR_REASON_CODE_IMPOSSIBLE_TO_CONNECT_TO_THE_SERVER = 9,
}
