internal enum ErrorCode
{
    STR_ERR_CUSTOM_STRING
}
