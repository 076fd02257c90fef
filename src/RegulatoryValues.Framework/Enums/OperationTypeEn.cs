/*
 * Lists the works operations that can change an envelope element's limit.
 */
namespace ProcessObjects.Domain.Enums;

public static class OperationTypeEn
{
    public enum En
    {
        OtherOperation,
        ReplaceXOperation,
        WindowReplaceWithHighbeadedX,
    }
}
