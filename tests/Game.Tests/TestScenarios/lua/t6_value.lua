-- A script that hands back no table: it is run, but has no methods to call.
return 42
