using System.Runtime.CompilerServices;

// The V2 layer (part 033) is built on this assembly's internal helpers and database classes.
[assembly: InternalsVisibleTo("Zalvofen.RenreTro.BusinessService.V2")]
[assembly: InternalsVisibleTo("Zalvofen.RenreTro.InfoTrack")]
