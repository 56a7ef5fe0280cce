# Stand-in for the game: appends its arguments to launched.txt beside this script.
echo "$@" >> "$(dirname "$0")/launched.txt"
