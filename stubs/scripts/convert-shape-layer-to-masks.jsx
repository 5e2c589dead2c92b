// Stand-in for the script the maker's server serves.
