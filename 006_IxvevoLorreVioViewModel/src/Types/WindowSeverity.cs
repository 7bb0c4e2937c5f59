namespace Ixvevo.LorreVio.ViewModel.Types
{
   /// <summary>
   /// Window Severity.
   /// </summary>
   public enum WindowSeverity
   {
      /// <summary>
      /// No Severity.
      /// </summary>
      None,      

      /// <summary>
      /// Information.
      /// </summary>
      Info,

      /// <summary>
      /// Warning.
      /// </summary>
      Warning,

      /// <summary>
      /// Error.
      /// </summary>
      Error,
   }
}
