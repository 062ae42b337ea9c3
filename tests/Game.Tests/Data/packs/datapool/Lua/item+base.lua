return { [101] = { name = "Iron Sword", price = 12.5 }, [102] = { name = "Oak Shield", price = 8.25 } }
